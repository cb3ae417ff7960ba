/*
 * Sizes and places a GUITexture that shows one of the highlights textures, scaling a fixed 100x260
 * base by the screen aspect ratio. Awake sets the static instance and selects highlights[1], so
 * the array needs at least two entries. Start then sets the pixel inset and moves the object to
 * viewPosX, viewPosY.
 */
using UnityEngine;

public class HUDHighlights : MonoBehaviour {
	
	public static  HUDHighlights instance;
	float xPosition;
	float yPosition;
	int textureHeight;
	int textureWidth;
	int screenHeight;
	int screenWidth;
	float screenAspectRatio;
	int textureAspectRatio;
	float scaledHeight;
	float scaledWidth;
	public float viewPosX;
	public float viewPosY;
	
	
	public Texture[] highlights;
	
	void Awake() {
		instance = this;
		guiTexture.texture = highlights[1];	
	}
	
	void Start () {
		
		textureHeight = 260;
		textureWidth = 100;
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		// Float division: a 1920x1080 screen gives about 1.78.
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatio = textureWidth / textureHeight;
		// On 1920x1080 the width is about 100 * 1.78 = 178, and the height is about 178 * 260 /
		// 100 ≈ 462.
		scaledWidth = textureWidth * screenAspectRatio;
		scaledHeight = scaledWidth * textureHeight / textureWidth; //Hauteur/largeur a augmenter
		
		xPosition = 0;
		yPosition = 0;
		
		// The y offset of -scaledHeight/2 centres the texture vertically on the object's position.
		guiTexture.pixelInset = new Rect(0, -scaledHeight/2, scaledWidth, scaledHeight); //Size in pixels
		transform.position = new Vector3(viewPosX, viewPosY,5f-2.0f);
	}
	
	void OnGUI() {
		GUI.depth=2;
	}
}
