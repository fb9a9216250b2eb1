/*
 * Sets the scene's look once at start: a fixed grey ambient colour, a white light with hard
 * shadows at 0.7 strength, a fixed pose for this light and a skybox loaded from Resources. It
 * needs a Light component on the same object.
 */
using UnityEngine;

public class Lighting : MonoBehaviour {
	
	Color ambientColor = new Color32(206,206, 206, 255);
	Color lightColor = new Color32(255,255, 255, 255);
	
	
	// Use this for initialization
	void Start () {	
		RenderSettings.ambientLight = ambientColor;
		light.color = lightColor;
		
		transform.position = new Vector3(0,1954.1f,-70.264f);
		transform.rotation = Quaternion.Euler(new Vector3(66.9f,134.6f,-180f));
		
		RenderSettings.skybox = (Material)Resources.Load("sky5X3", typeof(Material));
		
		light.shadows = LightShadows.Hard;
		light.shadowStrength = 0.7f;
	}
	// Update is called once per frame
	void Update () {
	}
}
