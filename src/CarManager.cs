/*
 * Drives a car-selection screen. It shows one car from the cars array at a time and stores each
 * car's state in the PlayerPrefs keys Car1 to Car4: 0 means never set, 1 locked, 2 unlocked and 3
 * selected. Start shows the star count and runs SetCarKeys, which seeds the keys on first run and
 * shows the saved selection. Every switch calls SetInactive to set the lock overlay, choose button
 * and hint texts for the shown car. SwitchScene then saves the choice and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarManager : MonoBehaviour {
	public GameObject[] cars;
	public int currentCarId = 0;
	public GameObject locked;
	public GameObject Button;
	public GameObject rateButton;
	public GameObject Text1;
	public GameObject Text2;
	public GameObject Text3;
	private Text starText;
	// Use this for initialization
	void Start () {
		starText = GameObject.Find ("StarCounter").GetComponent<Text>();
		starText.text = PlayerPrefs.GetInt("starPoints").ToString();
		SetCarKeys ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// Right
	public void SwitchCarRight()
	{
		cars[currentCarId].gameObject.SetActive(false);
		// Indices run 0 to 3 and wrap. For example, from 3 it hides cars[3] and shows cars[0], so
		// cars needs at least four entries.
		if (currentCarId < 3) {
			currentCarId++;
			cars [currentCarId].gameObject.SetActive (true);
		} else {
			currentCarId = 0;
			cars[currentCarId].gameObject.SetActive(true);
		}
		switch (currentCarId) {
		case 0: SetInactive ("Car1");
			break;
		case 1: SetInactive("Car2");
			break;
		case 2: SetInactive("Car3");
			break;
		case 3: SetInactive("Car4");
			break;
		}
	}

	// Left
	public void SwitchCarLeft()
	{
		cars[currentCarId].gameObject.SetActive(false);
		// Mirror of SwitchCarRight: from 0 it wraps to 3, otherwise it steps down by one.
		if (currentCarId == 0) {
			currentCarId = 3;
			cars [currentCarId].gameObject.SetActive (true);
		} else {
			currentCarId--;
			cars[currentCarId].gameObject.SetActive(true);
		}
		switch (currentCarId) {
		case 0: SetInactive ("Car1");
			break;
		case 1: SetInactive("Car2");
			break;
		case 2: SetInactive("Car3");
			break;
		case 3: SetInactive("Car4");
			break;
		}
	}
	public void SwitchCar()
	{
		cars[currentCarId].gameObject.SetActive(true);
		switch (currentCarId) {
		case 0: SetInactive ("Car1");
			break;
		case 1: SetInactive("Car2");
			break;
		case 2: SetInactive("Car3");
			break;
		case 3: SetInactive("Car4");
			break;
		}
	}
	private void SetInactive(string carKey)
	{
		// Only state 1 counts as locked, while 2 and 3 both show the choose Button. Car2's hint is
		// the only one shown with rateButton, because Rate is what unlocks that car.
		if (PlayerPrefs.GetInt (carKey) == 1) {
			if (carKey == "Car3") {
				Text1.gameObject.SetActive (true);
				Text2.gameObject.SetActive (false);
				Text3.gameObject.SetActive (false);
				rateButton.gameObject.SetActive (false);
			} else if (carKey == "Car4") {
				Text1.gameObject.SetActive (false);
				Text2.gameObject.SetActive (true);
				Text3.gameObject.SetActive (false);
				rateButton.gameObject.SetActive (false);
			} else if (carKey == "Car2") {
				Text1.gameObject.SetActive (false);
				Text2.gameObject.SetActive (false);
				Text3.gameObject.SetActive (true);
				rateButton.gameObject.SetActive (true);
			}
			locked.gameObject.SetActive (true);
			Button.gameObject.SetActive (false);
		} else {
			locked.gameObject.SetActive(false);
			Button.gameObject.SetActive(true);
			rateButton.gameObject.SetActive(false);
			Text1.gameObject.SetActive(false);
			Text2.gameObject.SetActive(false);
			Text3.gameObject.SetActive(false);
		}
	}
	public void SetPrevCurrentCar(string carKey)
	{
		PlayerPrefs.SetInt (carKey, 2);
	}
	public void SetCurrentCar(string carKey)
	{
		PlayerPrefs.SetInt (carKey, 3);
	}
	public void SwitchScene()
	{
		// The old selection drops from 3 to 2 before the new car gets 3. That keeps a single car
		// at 3 for GetCurrentCar, which returns the first key equal to 3.
		SetPrevCurrentCar (GetCurrentCar ());
		switch (currentCarId) {
		case 0: SetCurrentCar ("Car1");
			break;
		case 1: SetCurrentCar("Car2");
			break;
		case 2: SetCurrentCar("Car3");
			break;
		case 3: SetCurrentCar("Car4");
			break;
		}
		GameObject.Find ("CurrentLevel").GetComponent<CurrentLevel> ().currentLevel = "LevelScene";
		Application.LoadLevel("LoadingLevel");

	}
	public void GoBack()
	{
		Application.LoadLevel ("startScene");
	}
	private void SetCarKeys()
	{
		// On first run Car1 becomes selected and the other cars locked. On later runs, whichever
		// key holds 3 sets currentCarId and is shown.
		if (PlayerPrefs.GetInt ("Car1" ) == 0) {
			PlayerPrefs.SetInt("Car1", 3);
			SwitchCar();
		} else if (PlayerPrefs.GetInt ("Car1") == 3) {
			currentCarId = 0;
			SwitchCar();
		}
		
		if (PlayerPrefs.GetInt ("Car2" ) == 0) {
			PlayerPrefs.SetInt("Car2", 1);
		} else if (PlayerPrefs.GetInt ("Car2") == 3) {
			currentCarId = 1;
			SwitchCar();
		}
		
		if (PlayerPrefs.GetInt ("Car3" ) == 0) {
			PlayerPrefs.SetInt("Car3", 1);
		} else if (PlayerPrefs.GetInt ("Car3") == 3) {
			currentCarId = 2;
			SwitchCar();
		}
		
		if (PlayerPrefs.GetInt ("Car4" ) == 0) {
			PlayerPrefs.SetInt("Car4", 1);
		} else if (PlayerPrefs.GetInt ("Car4") == 3) {
			currentCarId = 3;
			SwitchCar();
		}
	}
	private string GetCurrentCar()
	{
		if (PlayerPrefs.GetInt ("Car1") == 3) {
			return "Car1";
		} else if (PlayerPrefs.GetInt ("Car2" ) == 3) {
			return "Car2";
		} else if (PlayerPrefs.GetInt ("Car3" ) == 3) {
			return "Car3";
		} else if (PlayerPrefs.GetInt ("Car4" ) == 3) {
			return "Car4";
		}
		return string.Empty;
	}
	public void Rate () {
		// Marks Car2 as unlocked (2) before opening the store page.
		PlayerPrefs.SetInt ("Car2", 2);
		Application.OpenURL ("market://details?id=com.example.moderncarparking");
	}
}
