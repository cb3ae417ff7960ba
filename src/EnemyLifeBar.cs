using UnityEngine;

/// <summary>
/// Health fill of the targeted enemy: lifeGaujeEnemy feeds currentHealth and the GUITexture's
/// width follows it out of 100, as DashGauge sizes its gauge.
/// </summary>
public class EnemyLifeBar : MonoBehaviour {

	public static EnemyLifeBar instance;

	public float currentHealth = 100f;
	public float lifeBarBasicSize;

	void Awake() {
		instance = this;
	}

	void Start () {
		lifeBarBasicSize = guiTexture.pixelInset.width;
	}

	void Update () {
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, currentHealth * (lifeBarBasicSize / 100), guiTexture.pixelInset.height);
	}
}
