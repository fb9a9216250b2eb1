using UnityEngine;

public class Oneri : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {



		for (int i = 0; i < Input.touchCount; i++) {
			// Fires only when a finger lifts, so a held touch opens the page once.
			if (Input.GetTouch (i).phase == TouchPhase.Ended) {
				Rect r = gameObject.GetComponent<GUITexture> ().GetScreenRect ();
				if (r.Contains (Input.GetTouch (i).position)) {
					Application.OpenURL ("market://details?id=com.soldeno.carparking3d");
				}
			}
		}
}
}
