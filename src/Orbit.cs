/*
 * Third-person camera for a locked target. Each LateUpdate turns the player horizontally toward
 * the target, then places the camera behind the player at a fixed distance and a fixed world
 * height. The camera's yaw eases toward the player's facing. It acts only while target is
 * assigned, and it also needs player to be set.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
	public Transform target;

	public Transform player;

	public float distance = 10f;

	private float x;

	private float y;

	private float xSmooth;

	private float ySmooth;

	private float xVelocity;

	private float yVelocity;

	private float xSpeed = 1f;

	private float ySpeed = 1f;

	private float yMinLimit = -20f;

	private float yMaxLimit = 80f;

	private float smoothTime = 0.3f;

	private Vector3 posSmooth = Vector3.zero;

	private Vector3 posVelocity = Vector3.zero;

	public float zOffset = 3f;

	public float height = 5f;

	public float heightDamping = 2f;

	public float rotationDamping = 3f;

	private void Start()
	{
		// Seeds the orbit angles from the camera's starting Euler angles; freezing any rigidbody
		// rotation keeps physics from turning the camera.
		Vector3 eulerAngles = base.transform.eulerAngles;
		this.x = eulerAngles.y;
		this.y = eulerAngles.x;
		if (base.rigidbody)
		{
			base.rigidbody.freezeRotation = true;
		}
	}

	private void LateUpdate()
	{
		if (this.target)
		{
			this.xSmooth = Mathf.SmoothDamp(this.xSmooth, this.x, ref this.xVelocity, this.smoothTime);
			this.ySmooth = Mathf.SmoothDamp(this.ySmooth, this.y, ref this.yVelocity, this.smoothTime);
			Orbit.ClampAngle(this.ySmooth, this.yMinLimit, this.yMaxLimit);
			this.posSmooth = (this.target.position + this.player.position) / 2f;
			// Uses the target's x and z with the player's own height, so LookAt yaws the player
			// without tilting them.
			Vector3 targetFocus = new Vector3(this.target.position.x, this.player.position.y, this.target.position.z);
			this.player.LookAt(targetFocus);
			base.transform.LookAt(this.player.position);
			// The wanted yaw is the player's facing after it has just been turned toward the
			// target.
			float wantedRotationAngle = this.player.eulerAngles.y;
			float wantedHeight = this.player.position.y + 2f;
			float currentRotationAngle = base.transform.eulerAngles.y;
			float currentHeight = base.transform.position.y;
			// Eases by rotationDamping × deltaTime, for example 3 × 0.016 ≈ 0.048 of the remaining
			// angle per frame; LerpAngle takes the short way around 360.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
			Quaternion rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
			base.transform.position = this.player.position;
			// Steps back from the player along the eased yaw: with distance 10 and yaw 0, the
			// camera sits 10 units toward negative Z.
			base.transform.position -= rotation * Vector3.forward * this.distance;
			// The height field is an absolute world y, not an offset from the player.
			base.transform.position = new Vector3(base.transform.position.x, this.height, base.transform.position.z);
			base.transform.LookAt(this.player);
		}
	}

	private static void ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
	}
}
