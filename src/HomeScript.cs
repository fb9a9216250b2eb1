using UnityEngine;

public class HomeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			
			if(Input.GetTouch(i).phase == TouchPhase.Ended){					
				
				// Only a touch that ends inside this object's own GUITexture rect opens car
				// selection, so drags that start elsewhere and end here count too.
				if(gameObject.guiTexture.GetScreenRect().Contains(Input.GetTouch(i).position)){
					Application.LoadLevel("CarSelect");

				}
			}
		}
	}
}
