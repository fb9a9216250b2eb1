/*
 * Shows a loading image scaled to cover the screen, the wider-than-screen case matching height and
 * the other matching width, then loads the level whose name the buttons stored in the CurrentLevel
 * object.
 */
using UnityEngine;

public class LoadingLevel : MonoBehaviour {

	public string level;
	public GUITexture texture;
	public float tRatio ;
	public float sRatio ;
	

	// Use this for initialization
	void Start () {	
		
		tRatio = (float)texture.texture.width / (float)texture.texture.height;
		
		 sRatio = (float)Screen.width / (float)Screen.height;		 
		
		 if(tRatio > sRatio){
		 	texture.pixelInset = new Rect (-(Screen.height * tRatio) / 2, -Screen.height / 2, Screen.height * tRatio, Screen.height);
		 }else{
		 	texture.pixelInset = new Rect(-Screen.width/2, -(Screen.width / tRatio) / 2, Screen.width, Screen.width / tRatio );    
		 }
		
		Application.LoadLevel(GameObject.Find("CurrentLevel").GetComponent<CurrentLevel>().currentLevel);
	}
}
