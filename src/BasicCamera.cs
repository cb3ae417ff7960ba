/*
 * Pans the object along local X and Y from the negated Horizontal and Vertical inputs at speed
 * units per second, and mouse-looks with clamped pitch.
 */
using UnityEngine;

public class BasicCamera : MonoBehaviour
{

	public RotationAxes axes = RotationAxes.MouseXAndY;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	float speed=1.5f;
	float rotationY = 0F;

	void Start () 
	{
	}
	
	void Update () {

		transform.Translate( new Vector3( -Input.GetAxis("Horizontal") * speed * Time.deltaTime,-Input.GetAxis("Vertical") * speed * Time.deltaTime,0));

		float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
		
		// Pitch is kept in its own field because localEulerAngles reads back in the 0 to 360
		// range, so -10 would return as 350 and defeat the clamp.
		rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
        transform.localEulerAngles = new Vector3(-rotationY,rotationX, 0);
	}

        public enum RotationAxes
        {
            MouseXAndY = 0,
            MouseX = 1,
            MouseY = 2
        }
}
