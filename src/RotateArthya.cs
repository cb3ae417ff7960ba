using UnityEngine;

public class RotateArthya : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // The axis value is applied as degrees per frame around the local Y axis.
        transform.Rotate(0, Input.GetAxis("HorizontalLook"), 0);
	}
}
