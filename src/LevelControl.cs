/*
 * Runs one parking level, with a countdown from 59 seconds, a star score based on the time left, a
 * limit on fence hits and an end-of-level board. The level ends when both goal triggers are
 * touched at once, when the timer runs out, or on the second fence hit. Each of these paths calls
 * displayEndingBoard, which either opens the rating window drawn through OnGUI and DoMyWindow or
 * calls EndingBoard directly. EndingBoard sets won or lost, and once either is set the other paths
 * no longer end the level. Results go into the saved "levels" int array and into a running star
 * total that unlocks cars.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	
	/// <summary>
	/// Set while this object is inside the left or right goal trigger; OnTriggerEnter and
	/// OnTriggerExit keep them in step.
	/// </summary>
	bool isTriggerL;
	bool isTriggerR;
	
		
	public float counterStart = 59.0f;
	
	public Transform triggerL;
	public Transform triggerR;
	
	public string nextLevel;
	public int levelid;
	public int levelNum;
	
	public Rect windowRect = new Rect (0, 0, 0, 0);
	public GUIText counterText;
	
	public int starPoints;
	private int counter;
	/// <summary>
	/// Seconds left; it starts at counterStart, counts down in Update and is what setPoint scores.
	/// </summary>
	private float point;
	
	public Texture2D noStar;
	
	public bool won = false;
	public bool lost = false;
	
	public GUITexture starTexture;
	public GUITexture rectTexture;
	public GUITexture homeTexture;
	public GUITexture restartTexture;
	public GUITexture nextTexture;
	public GUITexture rateTexture;
	
	public bool hideCtrls;
	public GameObject[] controls;
	
	private Canvas newCarText;
	
	public GUIStyle style;
	/// <summary>
	/// True while no rating window is open; while it is false, OnGUI draws the window and goal
	/// scoring in OnTriggerEnter is blocked.
	/// </summary>
	private bool noRatePrompt = true;
	
	/// <summary>
	/// The first counted fence hit only lowers this to 1; the second ends the level.
	/// </summary>
	private int hitCount = 2;
	
	/// <summary>
	/// Seconds before another fence hit may count; each counted hit resets it to collideRate, and
	/// Update drains it.
	/// </summary>
	private float collideCD = 0;
	private float collideRate = 1;
	
	public bool canCollide{
		get {
			return collideCD <= 0;
		}
	}
	
	// Use this for initialization
	void Start () {	
	
		// Removes the bottom banner during play and loads the full-screen ad that displayAds may
		// show on the ending board.
		StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.BOTTOM);
		StartApp.StartAppWrapper.loadAd();
		
		collideCD = 0;
		
		// Takes the first Canvas from all loaded objects, including inactive ones, as the notice
		// that is switched on when a car unlocks.
		newCarText = Resources.FindObjectsOfTypeAll(typeof(Canvas))[0] as Canvas;
		
		print(newCarText);
		AudioListener.volume = 1;
		counterStart = 59.0f;
		counterText = GameObject.Find("Counter").GetComponent<GUIText>();	
		
		counterText.gameObject.transform.position = new Vector3(0.07f, 0.94f);		
		
		triggerL = GameObject.Find("TriggerL").transform;
		triggerR = GameObject.Find("TriggerR").transform;
		GameObject.Find("Directional light2").AddComponent("Lighting");
		
		// The scene name must be "Level" plus an integer, or int.Parse throws; "Level7" gives
		// nextLevel "Level8" and levelNum 8, so levelNum - 1 is this level's index in the saved
		// array.
		nextLevel = "Level" + (int.Parse (Application.loadedLevelName.Replace("Level", string.Empty)) + 1);

		
		levelNum = int.Parse (nextLevel.Replace("Level", string.Empty));
		
			
		point = counterStart;
		
		float w = Screen.width / 6;
		
		float ratio = (float)rectTexture.texture.width / (float)rectTexture.texture.height;
		float ratio2 = (float)rateTexture.texture.width / (float)rateTexture.texture.height;
		float srat = (float)Screen.width / (float)Screen.height;
		
		rateTexture.pixelInset = new Rect(0, 0, w, w/ratio2);		
				
		// Makes the board background cover the screen. If the texture is relatively wider than the
		// screen, its height matches the screen and its width overflows; otherwise its width
		// matches. A 2:1 texture on 1920x1080 (1.78) becomes 2160x1080, and the negative half-size
		// offsets centre it.
		if(ratio > srat){
			rectTexture.pixelInset = new Rect (-(Screen.height * ratio) / 2, -Screen.height / 2, Screen.height * ratio, Screen.height);
		}else{
			rectTexture.pixelInset = new Rect(-Screen.width/2, -(Screen.width / ratio) / 2, Screen.width, Screen.width / ratio );    
		}	
		
		starTexture.pixelInset = new Rect(0, 0, Screen.width/14, Screen.width/14);
		
		homeTexture.pixelInset = new Rect(0, 0, Screen.width/10, Screen.width/10);
		restartTexture.pixelInset = homeTexture.pixelInset;
		nextTexture.pixelInset = homeTexture.pixelInset;
		
		
	}
	// Update is called once per frame
	void Update () {	
		
		if(collideCD > 0){
			collideCD -= Time.deltaTime;
		}
		
		if (hideCtrls) {
			hideControls();
		}
		
		// Only whole seconds are shown; once point falls below 1 the cast gives 0, and the level
		// ends as a timeout unless it has already ended.
		if((int)point > 0){	
			counterText.text = ((int)point).ToString();
			point -= Time.deltaTime;	
		}
		else if((!won && !lost)){
			displayEndingBoard();		
			AudioListener.volume = 0f;
		}
			
	}
		
	/// <summary>
	/// Runs every frame while hideCtrls is set; a control with a GUITexture loses its image, and
	/// one with only a GUIText is disabled.
	/// </summary>
	void hideControls() {
		foreach (GameObject o in controls) {
			if (o.gameObject.guiTexture != null) {
				o.gameObject.guiTexture.texture = null; 
			} else if (o.gameObject.guiText != null) {
				o.gameObject.guiText.enabled = false;
			} 
		}
	}
	
	void setPoint(){		
		
		// With counterStart 59 the thresholds are 47.2, 23.6 and 0.59. So 50 seconds left gives 3
		// stars, 30 gives 2, 10 gives 1, and anything under 0.59 gives 0.
		float star3 = counterStart - counterStart*20f/100f;
		float star2_1 = counterStart - counterStart*20f/100f;
		float star2_2 = counterStart - counterStart*60f/100f;
		float star1_1 = counterStart - counterStart*60f/100f;
		float star1_2 = counterStart - counterStart*99f/100f;
		
		
		if(point >= star3){
			starPoints = 3;			
		}
		else if (point < star2_1 && point >= star2_2){
			starPoints = 2;
		}
		else if (point < star1_1 && point >= star1_2){
			starPoints = 1;
		}
		else{
			starPoints = 0;
		}
			
	}
	
	void OnTriggerExit(Collider col) {
		if(col.transform == triggerL){
			isTriggerL = false;
		}
		if(col.transform == triggerR){
			isTriggerR = false;
		}
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.transform == triggerL){
			isTriggerL = true;
		}
		if(col.transform == triggerR){
			isTriggerR = true;
		}
		
		// Parking counts only while both goal markers are touched at once, and only before the
		// level has ended; OnTriggerExit clears each flag.
		if(isTriggerL && isTriggerR && noRatePrompt && !won && !lost){
				
			setPoint();
								
			int[] levels = PlayerPrefsX.GetIntArray("levels");
			
			// Entry levelNum - 1 holds this level's best stars. Entry levelNum is the next level,
			// which goes from -1 (locked) to 0 (open) once any star is earned.
			for(int i = 0; i < levels.Length; ++i){
				
				// Only a result better than the stored one is saved, and its gain added to the total.
				if(levelNum-1 == i && starPoints > levels[i]){
					// If 1 star was stored and 3 are earned now, the total grows by 2.
					PlayerPrefs.SetInt("starPoints", PlayerPrefs.GetInt("starPoints") + starPoints - levels[i]);
					levels[i] = starPoints;					
					
					// Car3 and Car4 change from 1 to 2 once the total passes 39 and 69, and the
					// notice canvas is shown then.
					if(PlayerPrefs.GetInt("starPoints") > 39 && PlayerPrefs.GetInt("Car3") == 1){
						PlayerPrefs.SetInt("Car3", 2);
						newCarText.gameObject.SetActive(true);
					}else{
						newCarText.gameObject.SetActive(false);
					}
					
					if(PlayerPrefs.GetInt("starPoints") > 69 && PlayerPrefs.GetInt("Car4") == 1){
						PlayerPrefs.SetInt("Car4", 2);
						newCarText.gameObject.SetActive(true);
					}
					
				}else if(levelNum == i && starPoints > 0){
					
					if (levels[i] == -1){
					
						levels[i] = 0;
					}
					break;
				}
			}
			
			PlayerPrefsX.SetIntArray("levels", levels);	
				
			if(!won && !lost){
				displayEndingBoard();		
				AudioListener.volume = 0f;
		
			}
			
		}
	}
	
	void displayAds() {
		// Ads appear only when levelNum exceeds 3, that is from Level3 (levelNum 4) onward.
		if(levelNum > 3){
			StartApp.StartAppWrapper.showAd();
		}
	}
	
	void OnGUI() {
	
		// When noRatePrompt is false the rating window is shown, and its buttons build the ending
		// board.
		if(!noRatePrompt) {	
			// The size and centre are set after the call, so from the next OnGUI pass the window
			// is half the screen wide, a third of it high and centred.
			windowRect = GUILayout.Window(0,windowRect,DoMyWindow,"");
			windowRect.width = Screen.width/2;
			windowRect.height = Screen.height/3;
			windowRect.center = new Vector2(Screen.width/2, Screen.height/2);			
		}
	}
	
	void DoMyWindow(int windowID)
	{
		GUI.skin.button.fontSize = Screen.width/40;
		
		style = new GUIStyle();
		style.fontSize = Screen.width/40;
		style.normal.textColor = Color.white;
		style.padding = new RectOffset(13, 13, 3, 3);
		GUILayout.Label("\nIf you liked the game, please give 5 stars!\n\n" , style);
		if (GUILayout.Button("Rate it", GUILayout.Height(Screen.height/8)))
		{
			// Storing "Rated" stops later prompts, because displayEndingBoard only checks that the
			// key exists; choosing "No" leaves it unset.
			PlayerPrefs.SetInt("Rated", 1);
			noRatePrompt = true;
			
			Application.OpenURL("market://details?id=com.example.parkinggame");	
			EndingBoard();
		}
		if (GUILayout.Button("No", GUILayout.Height(Screen.height/8)))
		{
			noRatePrompt = true;
			EndingBoard();
		}		
		
	}
	
	void EndingBoard(){
		
		// The board parts are copies of the scene textures; the buttons at z 9999.9 sit in front
		// of the background at 9999.
		GUITexture ending = Instantiate(rectTexture, new Vector3(0.5f, 0.5f, 9999), Quaternion.Euler(0, 0, 0)) as GUITexture;
		
		GUITexture home = Instantiate(homeTexture, new Vector3(0.35f, 0.25f, 9999.9f), Quaternion.Euler(0, 0, 0)) as GUITexture;
		GUITexture restart = Instantiate(restartTexture, new Vector3(0.45f, 0.25f, 9999.9f), Quaternion.Euler(0, 0, 0)) as GUITexture;		
		GUITexture rate = Instantiate(rateTexture, new Vector3(0.8f, 0.715f, 9999.9f), Quaternion.Euler(0, 0, 0)) as GUITexture;
		// A win needs at least one star and a next level other than Level30; otherwise the board
		// counts as a loss and has no next button.
		if(starPoints > 0 && nextLevel != "Level30"){
			won = true;
			GUITexture next = Instantiate(nextTexture, new Vector3(0.75f, 0.25f, 9999.9f), Quaternion.Euler(0, 0, 0)) as GUITexture;
			next.GetComponent<NextScript>().nextLevel = nextLevel;
		}else{			
			lost = true;
		}
		
		// Earned stars use the star texture and the remaining slots use noStar, across three slots
		// at x 0.38, 0.45 and 0.52.
		for (int i = 0; i < starPoints; i++) {		
			GUITexture star = Instantiate (starTexture, new Vector3 (0.38f + i * 0.07f, 0.6f, 9999.9f), Quaternion.Euler (0, 0, 0)) as GUITexture;						
		}
		
		for (int i = starPoints; i < 3; i++) {		
			GUITexture star = Instantiate (starTexture, new Vector3 (0.38f + i * 0.07f, 0.6f, 9999.9f), Quaternion.Euler (0, 0, 0)) as GUITexture;			
			star.texture = noStar;
		}
		
		displayAds();
	
	}
	
	void displayEndingBoard(){
				
		Destroy(GameObject.Find("Wheel"));
		
		// The rating window is offered only while "Rated" is unset and levelNum is a multiple of
		// 3, for example when finishing Level2 (levelNum 3).
		if(!PlayerPrefs.HasKey("Rated") && levelNum % 3 == 0){		
			noRatePrompt = false;
		}
		else{
			noRatePrompt = true;
			EndingBoard();	
		}
		
		
	}
	
	void OnCollisionEnter(Collision col){
		
		// Because of the cooldown, one long scrape counts at most once per second.
		if(col.collider.tag == "Fence" && canCollide){
			
			collideCD = collideRate;
			
			hitCount -= 1;
			
				if(!won && !lost && hitCount == 0){					
					displayEndingBoard();		
					AudioListener.volume = 0f;
				}
			
		}
		
	}
	
}
