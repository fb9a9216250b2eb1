/*
 * Picks the car for this scene from saved PlayerPrefs flags: Car1 to Car4 are checked in order,
 * and the first equal to 3 has its PlayerN child enabled and handed to the camera, with the other
 * children disabled; with no match nothing changes.
 */
using UnityEngine;

public class PickACar : MonoBehaviour {


	CarCameraScript carCamSc;

	// Use this for initialization
	void Start () {


		if (PlayerPrefs.GetInt ("Car1") == 3) {
			SetActivePlayer ("Player1");
		}
	
		else if (PlayerPrefs.GetInt ("Car2") == 3) {
			SetActivePlayer ("Player2");
		}
		else if (PlayerPrefs.GetInt ("Car3") == 3) {
			SetActivePlayer ("Player3");
		}
		else if (PlayerPrefs.GetInt ("Car4") == 3) {
			SetActivePlayer ("Player4");
		}
		

	
	}


	void SetActivePlayer(string carName) {


		// If no child has this name, every child ends up disabled and the camera keeps its target.
		foreach (Transform child in transform)
		{
			//child is your child transform

			if(child.name ==carName )
			{
				
				child.gameObject.SetActive (true);
				SetActivePlayerOnCam (child.gameObject);
				
			}
			else 
			{
				child.gameObject.SetActive (false);
				
			}
			
			
		}

	}

	void SetActivePlayerOnCam (GameObject car){


		// MainCam is looked up on each call, so a missing object or script fails here.
		carCamSc= GameObject.Find ("MainCam").GetComponent<CarCameraScript> ();
		carCamSc.car = car.transform;
	}

	// Update is called once per frame
	void Update () {



	}
}
