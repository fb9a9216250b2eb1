/*
 * Sizes two link buttons from a quarter of the screen width, both using btn1's aspect ratio, and
 * opens a social page when a touch ends inside one of them; btn1 is checked first.
 */
using UnityEngine;

public class LikeButtons : MonoBehaviour {

	public GUITexture btn1;
	public GUITexture btn2;
	public float tRatio ;
	public float sRatio ;	
	public float btnRatio;

	// Use this for initialization
	void Start () {		
		
		btnRatio = (float)btn1.texture.width / (float)btn1.texture.height;
				
		 float w = Screen.width / 4;
		 
		 sRatio = (float)Screen.width / (float)Screen.height;		 
		
		// btn1 is shifted up by a third of the button height and btn2 down by a fifth, which
		// stacks them around the centre.
		btn1.pixelInset = new Rect(-w/2, -(w/btnRatio)/2 + w/btnRatio/3, w-30, w/btnRatio-15);
		btn2.pixelInset = new Rect(-w/2, -(w/btnRatio)/2 - w/btnRatio/5, w-35, w/btnRatio-15);
		
	}
	
	// Update is called once per frame
	void Update () {		
		
		for (int i = 0; i < Input.touchCount; i++) {
					
				if(Input.GetTouch(i).phase == TouchPhase.Ended){					
					
					if(btn1.GetScreenRect().Contains(Input.GetTouch(i).position)){					
						Application.OpenURL("https://www.facebook.com/ExampleStudio");					
					}else if(btn2.GetScreenRect().Contains(Input.GetTouch(i).position)){					
						Application.OpenURL("https://twitter.com/ExampleStudio");					
					}
						
				}				
		}
		
	}
}
