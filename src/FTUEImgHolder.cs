/*
 * Slides a single tutorial pop-up GUITexture between an off-screen spot at viewport x -1.5 and
 * viewPosX, at height viewPosY. Enable and Disable each start a 2 s iTween move. Start sizes the
 * image like the other tutorial panels, and Update writes that size back every frame.
 */
using UnityEngine;

public class FTUEImgHolder : MonoBehaviour {

	public static FTUEImgHolder instance;

	public GUITexture myGUITexture;
	
	private float xPosition;
	private float yPosition;
	
	private int textureHeight;
	private int textureWidth;
	
	private int screenHeight;
	private int screenWidth;
	
	private float screenAspectRatio;
	private float textureAspectRatio;
	
	private float scaledHeight;
	private float scaledWidth;
	
	public float viewPosX;
	public float viewPosY = 0.7f;

	public Texture2D[] tutoPopUps;

	void Awake() {
		
		instance = this;
		// The texture is cached in Awake so Enable and Disable work even if they are called before
		// Start.
		myGUITexture = guiTexture;
	}

	// Use this for initialization
	void Start () {

		iTween.Init(gameObject);

		textureHeight = guiTexture.texture.height;
		textureWidth = guiTexture.texture.width;
		
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatio = (float)textureWidth / textureHeight;
		
		// The width is scaled by the screen's aspect ratio, and the height keeps the texture's
		// ratio.
		scaledWidth = textureWidth * screenAspectRatio;
		scaledHeight = scaledWidth / textureAspectRatio;
		
		xPosition = 0;
		yPosition = 0;
		
		myGUITexture.pixelInset = new Rect(xPosition, yPosition, scaledWidth, scaledHeight);

		// Starts parked off-screen to the left, where Disable returns it.
		transform.position = new Vector3(-1.5f, viewPosY, 0f);
	}
	
	void Update () {
		
		// The pixel inset is reapplied every frame, so the computed size is restored if anything
		// else changes it.
		myGUITexture.pixelInset = new Rect(xPosition, yPosition, scaledWidth, scaledHeight);
	}

	public void Enable() {
		
		iTween.MoveTo(myGUITexture.gameObject, new Vector3(viewPosX, viewPosY, 0), 2f);
	}

	public void Disable() {
		
		iTween.MoveTo(myGUITexture.gameObject, new Vector3(-1.5f, viewPosY, 0), 2f);
	}


}
