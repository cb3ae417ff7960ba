using UnityEngine;

/// <summary>
/// Dialogue box slid on and off screen by iTween like the pop-up and objective holders, parked
/// below the screen at y -1.5 in viewport space. Callers swap its texture from the arrays, which
/// OptionsInGame refills with the FR or EN set.
/// </summary>
public class DialoguesHolder : MonoBehaviour {

	public static DialoguesHolder instance;

	public GUITexture myGUITexture;

	public float viewPosX;
	public float viewPosY;

	public Texture2D[] FTUEDialBox;
	public Texture2D[] IntroDialBox;
	public Texture2D[] dialoguesBox;

	void Awake() {

		instance = this;
		myGUITexture = guiTexture;
	}

	void Start () {

		iTween.Init(gameObject);

		transform.position = new Vector3(viewPosX, -1.5f, 0f);
	}

	// One second each way: the intro leaves as little as half a second between two boxes.
	public void Enable() {

		iTween.MoveTo(myGUITexture.gameObject, new Vector3(viewPosX, viewPosY, 0), 1f);
	}

	public void Disable() {

		iTween.MoveTo(myGUITexture.gameObject, new Vector3(viewPosX, -1.5f, 0), 1f);
	}
}
