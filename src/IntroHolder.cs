/*
 * Singleton GUITexture panel that iTween slides in and out of view. Start sizes the inset from the
 * texture and screen aspect and parks the panel off the left edge at x -0.5. Enable moves it to x
 * 0.5 over one second. Disable moves it below the screen, and the oncomplete callback then
 * repositions it off the left or right side, ready for the next Enable. Keys 1 to 3 call these
 * directly.
 */
using UnityEngine;

public class IntroHolder : MonoBehaviour {
	
	public static IntroHolder instance;
	
	public GUITexture myGUITexture;
	
	float xPositionL;
	float yPositionL;
	
	float xPositionD;
	float yPositionD;
	
	int textureHeight;
	int textureWidth;
	int screenHeight;
	int screenWidth;
	float screenAspectRatio;
	float textureAspectRatio;
	float scaledHeight;
	float scaledWidth;
	
	
	
	void Awake() {
		instance = this;
		myGUITexture = guiTexture;
	}
	
	void Start () {
		
		iTween.Init(gameObject);
		
		// A texture must already be assigned to the GUITexture when Start runs.
		textureHeight = myGUITexture.texture.height;
		textureWidth = myGUITexture.texture.width;
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		// Float division keeps fractional ratios: a 1920x1080 screen gives about 1.78.
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatio = (float)textureWidth / textureHeight;
		scaledWidth = textureWidth * screenAspectRatio;
		// Dividing by the texture's aspect keeps its proportions; a 200x100 texture on 1920x1080
		// gives about 355.6 by 177.8 pixels.
		scaledHeight = scaledWidth / textureAspectRatio; //Hauteur/largeur a augmenter
		
		// A negative half width centres the panel horizontally on its transform.
		xPositionL = -scaledWidth/2;
		yPositionL = 0;
		
		myGUITexture.pixelInset = new Rect(xPositionL, yPositionL, scaledWidth, scaledHeight); //Size in pixels
		transform.position = new Vector3(-0.5f, 0.05f,0);
		
		
	}
	
	void Update() {
		
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			Enable();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			Disable(0);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			Disable(1);
		}
		
	}
	
	public void Enable() {
		iTween.MoveTo(myGUITexture.gameObject, new Vector3(0.5f, 0.05f, 0), 1f);
	}
	public void Disable(int type) {
		
		if(type == 1) {
			// The oncomplete callbacks are methods of this component, and Awake points
			// myGUITexture at this object's own GUITexture.
			iTween.MoveTo(myGUITexture.gameObject, iTween.Hash("position", new Vector3(0.5f, -1, 0), "time", 1, "oncomplete", "ReplaceDark"));
			
		} else {
			iTween.MoveTo(myGUITexture.gameObject, iTween.Hash("position", new Vector3(0.5f, -1, 0), "time", 1, "oncomplete", "ReplaceLight"));
		}
		
	}
	
	/// <summary>
	/// Parking the panel off the right side makes the next Enable slide it in from the right;
	/// ReplaceDark parks it on the left.
	/// </summary>
	void ReplaceLight(){
		transform.position = new Vector3(1.5f, 0.05f, 0);
		
		myGUITexture.pixelInset = new Rect(xPositionL, yPositionL, scaledWidth, scaledHeight);
		
	}
	
	void ReplaceDark() {
		transform.position = new Vector3(-0.5f, 0.05f, 0);
		
		myGUITexture.pixelInset = new Rect(xPositionL, yPositionL, scaledWidth, scaledHeight);
	}
}
