/*
 * Runs the tutorial panels: a left and a right GUITexture that slide in from off-screen and back
 * out. Coroutines wait for specific inputs and then tell TimeManager, FTUEArrow and other
 * singletons to end the tutorial step. The panel textures come from a list of French or English
 * textures, chosen from the "Language" player preference and rebuilt whenever that setting
 * changes. The on-screen x positions depend on the sign of Balance.instance.balance, which Update
 * reads every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTUEGUI : MonoBehaviour {

	public static FTUEGUI instance;

	public GUITexture leftGUI;
	public GUITexture rightGUI;

	private float xPositionLeft;
	private float yPositionLeft;
	
	private int textureHeightLeft;
	private int textureWidthLeft;

	private float xPositionRight;
	private float yPositionRight;
	
	private int textureHeightRight;
	private int textureWidthRight;
	
	private int screenHeight;
	private int screenWidth;
	
	private float screenAspectRatio;
	private float textureAspectRatioLeft;
	
	private float scaledHeightLeft;
	private float scaledWidthLeft;

	private float textureAspectRatioRight;
	
	private float scaledHeightRight;
	private float scaledWidthRight;


	public float viewPosXLeftLight;
	public float viewPosXLeftDark;
	public float viewPosXRightLight;
	public float viewPosXRightDark;
	private float xPosR;
	private float xPosL;

	public float viewPosYLeft = 0.7f;
	public float viewPosYRight = 0.7f;

	public Texture2D[] texturesFR;
	public Texture2D[] texturesEN;
	/// <summary>
	/// Indexed by fixed positions in the coroutines below. ExplainDash reads index 21, so the
	/// active language array needs at least 22 entries.
	/// </summary>
	public List<Texture> textures;
	
	private string lastLang;
	private string lang;
	
	/// <summary>
	/// Enable sets this to true and Disable sets it to false.
	/// </summary>
	public bool enabled;

	// Use this for initialization
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
		// The first two children must carry GUITextures, and the left panel is the one at index 0.
		leftGUI = transform.GetChild(0).guiTexture;
		rightGUI = transform.GetChild(1).guiTexture;

		iTween.Init(leftGUI.gameObject);
		iTween.Init(rightGUI.gameObject);
		
		textureHeightLeft = leftGUI.texture.height;
		textureWidthLeft = leftGUI.texture.width; 

		textureHeightRight = rightGUI.texture.height;
		textureWidthRight = rightGUI.texture.width; 
		
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatioLeft = (float)textureWidthLeft / textureHeightLeft;

		textureAspectRatioRight = (float)textureWidthRight / textureHeightRight;
		
		scaledWidthLeft = textureWidthLeft * screenAspectRatio;
		scaledHeightLeft = scaledWidthLeft / textureAspectRatioLeft;

		scaledWidthRight = textureWidthRight * screenAspectRatio;
		scaledHeightRight = scaledWidthRight / textureAspectRatioRight;
		
		xPositionLeft = 0;
		yPositionLeft = 0;

		xPositionRight = 0;
		yPositionRight = 0;

		leftGUI.pixelInset = new Rect(xPosL, yPositionLeft, scaledWidthLeft, scaledHeightLeft);
		rightGUI.pixelInset = new Rect(xPosR, yPositionRight, scaledWidthRight, scaledHeightRight);

		// The panels start parked off-screen, at viewport x -1.5 on the left and 2.5 on the right.
		// Disable sends them back to the same spots.
		leftGUI.gameObject.transform.position = new Vector3(-1.5f, viewPosYLeft, 0);
		rightGUI.gameObject.transform.position = new Vector3(2.5f, viewPosYRight, 0);

		lastLang = PlayerPrefs.GetString("Language");
		lang = lastLang;
		SetTextures(lang);
	}
	
	/// <summary>
	/// A language of "FR" selects the French array. Any other value, including the empty string
	/// that GetString returns for a missing key, selects English.
	/// </summary>
	void SetTextures(string language) {
		
		textures.Clear();
		
		if(language == "FR") {
			foreach(Texture tex in texturesFR) {
				textures.Add(tex);
			}
		}
		else {
			foreach(Texture tex in texturesEN) {
				textures.Add(tex);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
		leftGUI.pixelInset = new Rect(xPositionLeft, yPositionLeft, scaledWidthLeft, scaledHeightLeft);
		rightGUI.pixelInset = new Rect(xPositionRight, yPositionRight, scaledWidthRight, scaledHeightRight);
		// A balance of zero or more picks the Dark positions and a negative balance picks the
		// Light ones. Enable reads whichever pair was set most recently.
		if (Balance.instance.balance>=0) {
			xPosR = viewPosXRightDark;
			xPosL = viewPosXLeftDark;
		} else {
			xPosR=viewPosXRightLight;
			xPosL=viewPosXLeftLight;
		}
		
	}
	
	void LateUpdate() {
		
		// The preference is polled every frame, and the list is rebuilt only when the value
		// differs from the last one seen.
		lang = PlayerPrefs.GetString("Language");
		if(lang != lastLang) {
			lastLang = lang;
			SetTextures(lang);
		}
	}

	public void Enable() {

		// Both panels slide to the positions chosen by balance over 2 s.
		iTween.MoveTo(leftGUI.gameObject, new Vector3(xPosL, viewPosYLeft, 0), 2f);
		iTween.MoveTo(rightGUI.gameObject, new Vector3(xPosR, viewPosYRight, 0), 2f);
		enabled = true;
	}

	public void Disable() {
		iTween.MoveTo(leftGUI.gameObject, new Vector3(-1.5f, viewPosYLeft, 0), 2f);
		iTween.MoveTo(rightGUI.gameObject, new Vector3(2.5f, viewPosYRight, 0), 2f);
		enabled = false;
	}

	private IEnumerator WaitForDashInput() {
		
		yield return new WaitForSeconds(1f);
		
		// Each pass first waits until Vertical reads at least 0.5, then waits one frame, then
		// checks R1. The step ends only when R1 is held right after the stick has been pushed up
		// that far.
		while(!Input.GetButton("R1")) {
			
			while(Input.GetAxis("Vertical") < 0.5f) {
				yield return 0;
			}
			
			yield return 0;
		}
		
		TimeManager.instance.DisableFTUEEvent();
	}

	private IEnumerator WaitForLightBombInput() {
		
		FTUEArrow.instance.ShowStun();
		
		yield return new WaitForSeconds(1f);
		
		while(!Input.GetButton("L1")) {
			yield return 0;
		}
		
		StartCoroutine("EndLightBomb");
	}
	
	/// <summary>
	/// Started once L1 is held. The step finishes on the frame L1 is released, not when it is
	/// pressed.
	/// </summary>
	private IEnumerator EndLightBomb() {

		while(!Input.GetButtonUp("L1")){
			yield return 0;
		}

		TimeManager.instance.ResetGamePause();
		TimeManager.instance.StopBulletTime();
		TimeManager.instance.DisableFTUEEvent();

		// The objectives image is hidden only when the tutorial is in state 2.
		if(FTUE.instance.ftueCurrentState==2){
			ObjectifsImgHolder.instance.Disable();
		}

		FTUEArrow.instance.HideArrow();
		Disable();

	}

	private IEnumerator WaitForCristal(bool dark) {
		
		yield return new WaitForSeconds(1f);
		
		// Dark waits for the Shot axis to fall to -0.1 or below, and light waits for it to reach
		// 0.1 or above.
		if(dark) {
			while(Input.GetAxis("Shot") > -0.1f) {
				yield return 0;
			}
		}
		else {
			while(Input.GetAxis("Shot") < 0.1f) {
				yield return 0;
			}
		}
		
		TimeManager.instance.DisableFTUEEvent();
		
		Cristal.instance.canPushHUD = true;
		Disable();
	}
	
	private IEnumerator WaitForMonoStun() {

		FTUEArrow.instance.ShowStun();

		yield return new WaitForSeconds(1f);
		
		while(!Input.GetButton("L1")) {
			yield return 0;
		}
		
		StartCoroutine("DoDarkAttackEvent");
		FTUEArrow.instance.ShowAttack();

	}

	/// <summary>
	/// The panels start sliding out, and after 0.5 s they take textures 8 and 9 and slide back in.
	/// The Disable tween may still be running when Enable starts.
	/// </summary>
	private IEnumerator DoDarkAttackEvent() {

		FTUEArrow.instance.HideArrow();
		Disable();

		yield return new WaitForSeconds(.5f);

		leftGUI.texture = textures[8];
		rightGUI.texture = textures[9];
		Enable();

	}

	private IEnumerator DoDarkBustEvent() {

		Disable();
		leftGUI.texture = textures[10];
		rightGUI.texture = textures[11];
		Enable();

		// Waits while Shot stays negative. It ends as soon as the axis is zero or positive,
		// including the first frame if it already is.
		while(Input.GetAxis("Shot") < 0f) {
			yield return 0;
		}

		TimeManager.instance.StopBulletTime();
		Disable();
		FTUEArrow.instance.HideArrow();
	}


	private IEnumerator WaitForLightAttack() {

		FTUEArrow.instance.ShowAttack();

		// The trigger must be pressed at least 0.75 of the way, and then 1.5 s pass before bullet
		// time stops.
		while(Input.GetAxis("Shot") < 0.75f) {
			yield return 0;
		}

		yield return new WaitForSeconds(1.5f);
		FTUEArrow.instance.HideArrow();
		Disable();
		TimeManager.instance.StopBulletTime();
	}
	
	private IEnumerator ExplainDash() {

		FTUEArrow.instance.ShowDash();

		// Shows textures 20 and 21 with the dash arrow for a fixed 8 s, with no input needed.
		leftGUI.texture = textures[20];
		rightGUI.texture = textures[21];

		Enable();
		
		yield return new WaitForSeconds(8f);
		
		FTUEArrow.instance.HideArrow();
		Disable();
	}
}
