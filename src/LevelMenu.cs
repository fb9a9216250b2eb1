/*
 * Builds the level-select grid from the saved "levels" int array: 30 buttons in three rows of ten,
 * each with levelName "Level" plus its index. Stored values 0 to 3 are the stars earned on an open
 * level and choose the button texture; any other value, such as -1, gives a locked button. It also
 * spawns the containers prefab when no object named Containers exists, and adds a bottom banner
 * ad.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	
	private int[] values = new int[30];
	public int counter;
	public GUITexture locked;
	public GUITexture unlocked;
	
	
	public Texture2D oneStar;
	public Texture2D twoStar;
	public Texture2D treeStar;
	
	Text starText;
	
	public GameObject containers;
	
	// Use this for initialization
	void Start () {
		
		if(GameObject.Find("Containers")==null){
			Instantiate(containers);	
		}
		
		StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
	
		float w = Screen.width / 15;
		float h = Screen.width / 15 ;
		locked.pixelInset = new Rect(0, 0, w, h);
		unlocked.pixelInset = locked.pixelInset;
		// An empty array means nothing is saved yet, so level 0 is stored as open (0) and levels 1
		// to 29 as locked (-1).
		if(PlayerPrefsX.GetIntArray("levels").Length == 0){
			
			values[0] = 0;	
		
			for(int i = 1; i < 30; ++i){
				values[i] = -1;
			}
			
			
			PlayerPrefsX.SetIntArray("levels",values);
		}
		
		// Rows i = 1..3 sit at y 0.52, 0.39 and 0.26, and columns j = 0..9 run from x 0.1 to 0.82.
		// counter walks the array in the same order, so starting from 0, index 13 lands in the
		// second row, fourth column.
		for(int i = 1; i < 4; ++i){
			for(int j = 0; j < 10; ++j){
				
				// The saved array is read again for each check; any value outside 0..3 falls
				// through to the locked button.
				if(PlayerPrefsX.GetIntArray("levels")[counter] == 0){
													
				GUITexture levelButtons = Instantiate(unlocked, new Vector3(0.1f + j*0.08f, 0.65f - i *0.13f, 0), Quaternion.Euler(0, 0, 0)) as GUITexture;
					
					levelButtons.GetComponent<Level>().levelName = "Level" + counter.ToString();
					
				}else if(PlayerPrefsX.GetIntArray("levels")[counter] == 1){
					
					GUITexture levelButtons = Instantiate(unlocked, new Vector3(0.1f + j*0.08f, 0.65f - i*0.13f, 0), Quaternion.Euler(0, 0, 0)) as GUITexture;
					
					levelButtons.GetComponent<Level>().levelName = "Level" + counter.ToString();
					
					levelButtons.texture = oneStar;
					
				}else if(PlayerPrefsX.GetIntArray("levels")[counter] == 2){
										
					GUITexture levelButtons = Instantiate(unlocked, new Vector3(0.1f + j*0.08f, 0.65f - i*0.13f, 0), Quaternion.Euler(0, 0, 0)) as GUITexture;
					
					levelButtons.GetComponent<Level>().levelName = "Level" + counter.ToString();
					
					levelButtons.texture = twoStar;
					
				}else if(PlayerPrefsX.GetIntArray("levels")[counter] == 3){
										
					GUITexture levelButtons = Instantiate(unlocked, new Vector3(0.1f + j*0.08f, 0.65f - i*0.13f, 0), Quaternion.Euler(0, 0, 0)) as GUITexture;
					
					levelButtons.GetComponent<Level>().levelName = "Level" + counter.ToString();
					
					levelButtons.texture = treeStar;
					
				}
				else{
					
					GUITexture levelButtons = Instantiate(locked, new Vector3(0.1f + j*0.08f, 0.65f - i*0.13f, 0), Quaternion.Euler(0, 0, 0)) as GUITexture;
					
					levelButtons.GetComponent<Level>().levelName = "Level" + counter.ToString();
					
				}
				
				counter++;
				 				
			}

			
		}
		
		
	}
	
	void Update () {
	}
}
