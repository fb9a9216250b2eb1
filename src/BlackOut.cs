using UnityEngine;

public class BlackOut : MonoBehaviour {
	
	private Texture2D m_FadeTexture;
	
	
	// Use this for initialization
	void Start () {
		// One pixel is enough because the overlay is a single flat colour.
		m_FadeTexture = new Texture2D(1, 1);
		SetScreenOverlayColor(new Color(0f, 0f, 0f, 0.5f));
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Draws the overlay over the whole screen.
	void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_FadeTexture);
	}
	
	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		// SetPixel only takes effect on the texture after Apply.
		m_FadeTexture.SetPixel(0, 0, newScreenOverlayColor);
		m_FadeTexture.Apply();
	}
}
