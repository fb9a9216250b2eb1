using UnityEngine;

public class Rotater : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each child turns half a degree per frame, so speed follows frame rate.
		foreach (Transform child in transform)
		{
			//child is your child transform
			child.transform.Rotate(0, 0.5f,0 );
		}




	}
}
