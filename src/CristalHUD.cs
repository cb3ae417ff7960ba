using UnityEngine;

/// <summary>
/// Root of the crystal's charge HUD, spawned by Cristal with canCharge set. While the crystal is
/// charging it holds a charge gauge (KeepButtonPushed), which completes the change after its time;
/// letting go of the charge removes the gauge, so the next charge starts from the beginning.
/// </summary>
public class CristalHUD : MonoBehaviour {

	public bool canCharge;
	public GameObject chargeGauge;
	GameObject gauge;

	void Update () {
		if (canCharge && Cristal.instance.isCharging && gauge == null) {
			gauge = Instantiate(chargeGauge, transform.position, Quaternion.identity) as GameObject;
			gauge.transform.parent = transform;
		} else if (!Cristal.instance.isCharging && gauge != null) {
			Destroy(gauge);
		}
	}
}
