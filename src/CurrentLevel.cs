using UnityEngine;

public class CurrentLevel : MonoBehaviour {

	// The scene LoadingLevel loads next, set by StartScreen, CarManager, Level and NextScript.
	public string currentLevel;

	// Use this for initialization
	void Start () {
		// Keeps Containers, and so this name, across scene loads.
		DontDestroyOnLoad(transform.parent.gameObject);
	}
}
