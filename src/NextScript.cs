using UnityEngine;

public class NextScript : MonoBehaviour {

	public string nextLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Reacts to the first touch in any phase, not only when it ends as the other buttons do.
		if(Input.touchCount > 0){
			Rect rect = gameObject.GetComponent<GUITexture>().GetScreenRect();
		
			if(rect.Contains(Input.GetTouch(0).position)){
				GameObject.Find("CurrentLevel").GetComponent<CurrentLevel>().currentLevel = nextLevel;
				Application.LoadLevel ("LoadingLevel");
			}
		}
	}
}
