using UnityEngine;

public class SSButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnBtn ()
	{
		// Loads by name, so the name must match a scene added to the build.
		Application.LoadLevel("startScene");
	}
}
