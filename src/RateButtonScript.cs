using UnityEngine;

public class RateButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
				for (int i = 0; i < Input.touchCount; i++) {
					// Only a finger lifting inside this button's screen rect opens the store, once
					// per tap.
					if (Input.GetTouch (i).phase == TouchPhase.Ended) {
						Rect r = gameObject.GetComponent<GUITexture> ().GetScreenRect ();
						if (r.Contains (Input.GetTouch (i).position)) {
							Application.OpenURL ("market://details?id=com.soldeno.moderncarparking");
						}
					}
				}
		}
}
