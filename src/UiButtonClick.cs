using UnityEngine;

public class UiButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// These open the same pages as the StartScreen social buttons, so change both together.
	/// </summary>
	public void TwitterButtonClick(){
		Application.OpenURL ("https://twitter.com/SampleStudioSoftware");
	}

	public void FacebookButtonClick(){
		Application.OpenURL ("https://www.facebook.com/pages/SampleStudio/100000000000000");
	}
}
