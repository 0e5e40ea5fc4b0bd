/*
 * Scales a GUITexture's pixel inset so the texture keeps its share of a 1280×800 screen on any
 * resolution.
 */
using UnityEngine;

public class GUISizeHandler : MonoBehaviour {
	
	GUITexture _guiTexture;
	float screenWidth = 1280; // Set this to the screen width you used when building the graphics
	float screenHeight = 800; // Set this to the screen height you used when building the graphics
	// Use this for initialization
	void Awake () {
		_guiTexture = GetComponent<GUITexture>();
		if( _guiTexture!=null ) {
			resizeTexture();
		}
	}
	
	// Scales the texture to the current screen size
	void resizeTexture () {
		// For example, a 256-pixel-wide texture on a 1920-wide screen gets width 256 / 1280 × 1920
		// = 384, while the inset's position is kept.
		_guiTexture.pixelInset = new Rect(_guiTexture.pixelInset.x, _guiTexture.pixelInset.y,
		                                  _guiTexture.texture.width/screenWidth*Screen.width,
		                                  _guiTexture.texture.height/screenHeight*Screen.height);
	}
}
