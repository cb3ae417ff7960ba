/*
 * Shows a pulsing tutorial arrow. The Show methods pick a texture and a viewport height, place the
 * arrow, and start a looping iTween tween named "MoveTo". HideArrow stops that tween by the same
 * name. The object starts inactive, so Start sizes the arrow from whatever texture it holds when
 * it is first shown.
 */
using UnityEngine;

public class FTUEArrow : MonoBehaviour {

	public static FTUEArrow instance;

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

	public float viewPosXLeft;
	public float viewPosYDash = 0.7f;
	public float viewPosYStun = 0.7f;
	public float viewPosYAttack = 0.7f;
	public float viewPosXRight;
	
	public Texture[] arrows;

	void Awake() {

		instance = this;
		iTween.Init(gameObject);
		
		// Deactivating here delays Start until a Show method first activates the object.
		gameObject.SetActive(false);
		guiTexture.texture = arrows[1];
	}

	// Use this for initialization
	void Start () {
	
		textureHeight = guiTexture.texture.height;
		textureWidth = guiTexture.texture.width;
		
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatio = (float)textureWidth / textureHeight;
		
		// The width grows with the screen's aspect ratio and the height keeps the texture's own
		// ratio. For a 256x128 texture on a 1600x900 screen, the width is about 455.1 and the
		// height about 227.6.
		scaledWidth = textureWidth * screenAspectRatio;
		scaledHeight = scaledWidth / textureAspectRatio;
		
		xPosition = 0;
		yPosition = 0;
		
		guiTexture.pixelInset = new Rect(xPosition, yPosition, scaledWidth, scaledHeight);

	}

	public void ShowDash() {

		guiTexture.texture = arrows[1];
		transform.position = new Vector3(viewPosXLeft, viewPosYDash, 0f);
		// The arrow ping-pongs 0.05 viewport units to the right of viewPosXLeft, taking 0.5 s each
		// way.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(viewPosXLeft + 0.05f, viewPosYDash, 0f), "time", 0.5f, "loopType", "pingPong", "easeType", "easeInOutQuad", "name", "MoveTo"));

		gameObject.SetActive(true);
	}
	
	public void ShowStun() {
		
		guiTexture.texture = arrows[1];
		transform.position = new Vector3(viewPosXLeft, viewPosYStun, 0f);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(viewPosXLeft + 0.05f, viewPosYStun, 0f), "time", 0.5f, "loopType", "pingPong", "easeType", "easeInOutQuad", "name", "MoveTo"));

		gameObject.SetActive(true);
	}

	public void ShowAttack() {
		
		guiTexture.texture = arrows[0];
		transform.position = new Vector3(viewPosXRight, viewPosYAttack, 0f);
		// The attack arrow uses the other texture and pulses leftward from viewPosXRight.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(viewPosXRight - 0.05f, viewPosYAttack, 0f), "time", 0.5f, "loopType", "pingPong", "easeType", "easeInOutQuad", "name", "MoveTo"));

		gameObject.SetActive(true);
	}

	public void HideArrow() {
		gameObject.SetActive(false);
		// The name "MoveTo" must match the name given in each Show method, or the loop keeps
		// running.
		iTween.StopByName(this.gameObject, "MoveTo");
	}

}
