/*
 * Runs the start screen: shows a bottom banner, scales a background texture to cover the screen,
 * and handles button clicks that load a level, open links or quit.
 */
using UnityEngine;
using StartApp;

public class StartScreen : MonoBehaviour {
	public GUITexture texture;
	public float tRatio;
	public float sRatio;
	public float btnRatio;

	// Use this for initialization
	void Start () {
		StartAppWrapper.addBanner(
			StartAppWrapper.BannerType.AUTOMATIC,
			StartAppWrapper.BannerPosition.BOTTOM);

		tRatio = (float)texture.texture.width/(float)texture.texture.height;
		sRatio = (float)Screen.width/(float)Screen.height;
		// The image fills the screen without stretching, with any overflow centred; e.g. ratio 2.0
		// on a 1.5 screen of height 600 gives width 1200 at x -600.
		if(tRatio>sRatio){
			texture.pixelInset = new Rect(-(Screen.height*tRatio)/2,-Screen.height/2,Screen.height*tRatio,Screen.height);
		}else{
			texture.pixelInset = new Rect(-Screen.width/2,-(Screen.width/tRatio)/2,Screen.width,Screen.width/tRatio);
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Button1Click(){
		StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.BOTTOM);
		// Records CarSelect on the object named CurrentLevel before loading the LoadingLevel
		// scene.
		GameObject.Find("CurrentLevel").GetComponent<CurrentLevel>().currentLevel = "CarSelect";
		Application.LoadLevel("LoadingLevel");
	}

	public void Button2Click(){
		Application.OpenURL ("market://details?id=com.example.moderncarparking");
	}

	public void Button3Click(){
		Application.Quit();
	}

	public void ButtonFacebook(){
		Application.OpenURL ("https://www.facebook.com/pages/SampleStudio/100000000000000");
	}
	
	public void ButtonTwitter(){
		Application.OpenURL ("https://twitter.com/SampleStudioSoftware");
	}
}
