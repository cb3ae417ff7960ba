/*
 * Shows a GUITexture gauge whose fill width follows hp. Start records the widths set up in the
 * scene as the full size, and every frame Update sets the fill to hp percent of that width.
 */
using UnityEngine;

public class DashGauge : MonoBehaviour {

	public static DashGauge instance;

	public GUITexture hpGauje;
	public GUITexture hpGaujeBackground;
	public float hpGaujeBasicSize;
	public float hpGaujeBgBasicSize;

	public float hp = 100f;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {

		// These widths count as the full 100 hp size, so they must be read before the first Update
		// shrinks the fill.
		hpGaujeBasicSize = hpGauje.pixelInset.width;
		hpGaujeBgBasicSize = hpGaujeBackground.pixelInset.width;
	}
	
	// Update is called once per frame
	void Update () {

		// With a basic width of 200 and hp 40, the fill becomes 40 * (200 / 100) = 80 pixels wide.
		// Its x, y and height stay as they were.
		hpGauje.pixelInset = new Rect(hpGauje.guiTexture.pixelInset.x, hpGauje.guiTexture.pixelInset.y, hp * (hpGaujeBasicSize / 100), hpGauje.guiTexture.pixelInset.height);
		hpGaujeBackground.pixelInset = new Rect(hpGaujeBackground.guiTexture.pixelInset.x, hpGaujeBackground.guiTexture.pixelInset.y, hpGaujeBgBasicSize, hpGaujeBackground.guiTexture.pixelInset.height);

	}
}
