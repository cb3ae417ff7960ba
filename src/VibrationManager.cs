using UnityEngine;
using System.Collections;

/// <summary>
/// Gamepad rumble. The pad itself is a device outside the game: the strengths last set are kept
/// here for it to read.
/// </summary>
public class VibrationManager : MonoBehaviour {

	public static VibrationManager instance;

	public float leftMotor;
	public float rightMotor;

	void Awake() {
		instance = this;
	}

	public void SetVibration(float left, float right) {
		leftMotor = left;
		rightMotor = right;
	}

	// Short kick when the dark burst window opens.
	IEnumerator VibrateOneShot() {
		SetVibration(1f, 1f);
		yield return new WaitForSeconds(0.2f);
		SetVibration(0f, 0f);
	}

	// Rumble that fades out over the day/night transition of DNManager (one second).
	IEnumerator AmbianceChangeVibration() {
		for (float t = 0; t < 1f; t += Time.deltaTime) {
			SetVibration(1f - t, 1f - t);
			yield return null;
		}
		SetVibration(0f, 0f);
	}
}
