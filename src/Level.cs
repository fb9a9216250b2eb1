/*
 * A level-select button: when locked is false and a touch ends inside its GUITexture, it writes
 * levelName into the object named CurrentLevel and loads the LoadingLevel scene, which then opens
 * that level.
 */
using UnityEngine;

public class Level : MonoBehaviour {
		
	public string levelName;
	public bool locked = true;
	
	// Use this for initialization
	void Start () {
	
	}	
	// Update is called once per frame
	void Update () {

		for (int i = 0; i < Input.touchCount; i++) {
		
			
			if(!locked){
				if(Input.GetTouch(i).phase == TouchPhase.Ended){					
					
					if(gameObject.guiTexture.GetScreenRect().Contains(Input.GetTouch(i).position)){
						GameObject.Find("CurrentLevel").GetComponent<CurrentLevel>().currentLevel = levelName;
						Application.LoadLevel ("LoadingLevel");
					}
				}
			}
		}
	}
	
	
}
