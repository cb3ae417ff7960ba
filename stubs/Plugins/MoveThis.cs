// Replacement for the outside effects package's MoveThis script: moves its object along its own z each frame.
using UnityEngine;

public class MoveThis : MonoBehaviour {

	public float translationSpeedZ;

	void Update () {
		transform.Translate(0f, 0f, translationSpeedZ * Time.deltaTime, Space.Self);
	}
}
