using UnityEngine;
using System.Collections;

/// <summary>
/// Damage flash: on each hit lifeGauje starts IncreaseAlpha, which raises the overlay's alpha to
/// maxOpacity at fadeSpeed per second and lowers it back to 0, as feedbackDegatRecu fades.
/// </summary>
public class DamagesGUI : MonoBehaviour {

	public static DamagesGUI instance;

	public float fadeSpeed = 4f;
	[Range(0, 1)]
	public float maxOpacity = 0.5f;

	void Awake() {
		instance = this;
	}

	void Start() {
		Color couleurNouvelle = guiTexture.color;
		couleurNouvelle.a = 0;
		guiTexture.color = couleurNouvelle;
	}

	// Reads the colour each frame, so hits that overlap share the same flash.
	IEnumerator IncreaseAlpha() {
		while (guiTexture.color.a < maxOpacity) {
			Color couleurNouvelle = guiTexture.color;
			couleurNouvelle.a = Mathf.Min(couleurNouvelle.a + fadeSpeed * Time.deltaTime, maxOpacity);
			guiTexture.color = couleurNouvelle;
			yield return null;
		}
		while (guiTexture.color.a > 0) {
			Color couleurNouvelle = guiTexture.color;
			couleurNouvelle.a = Mathf.Max(couleurNouvelle.a - fadeSpeed * Time.deltaTime, 0);
			guiTexture.color = couleurNouvelle;
			yield return null;
		}
	}
}
