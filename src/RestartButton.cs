using UnityEngine;

public class RestartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//Restart on touch
		if (Input.touchCount > 0)
		{
			Rect r = gameObject.GetComponent<GUITexture>().GetScreenRect();
			if (r.Contains(Input.GetTouch(0).position) && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// Undo any pause so the reloaded level runs with sound and normal time.
				AudioListener.pause = false;
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
			}

		}
	}
}
