/*
 * Drives the game camera in two modes, chosen in LateUpdate by whether a target is set. With a
 * target, the player is turned toward it and the camera sits a fixed distance behind the player on
 * a damped yaw, looking at the target. Without one, stick input moves angleH and angleV, the
 * camera orbits the player, HandleCamviewCollisions pulls it in front of walls, and aimTarget is
 * moved to where the view ray hits. Update wraps the yaw and runs R3 recentering. The coroutines
 * fly iTween paths while cameraCinematic is set, which makes LateUpdate skip its whole body.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Provide a third person camera system (mouse orbiting around a selected target).
/// </summary>

public class PFA_CamControl3 : MonoBehaviour
{
	/// <summary>
	/// Static access point, assigned in Awake.
	/// </summary>
	public static PFA_CamControl3 instance;
	
	//Having a targeted object for the camera is mandatory for this script to work.
	public Transform player;
	/// <summary>
	/// While non-null, LateUpdate uses the lock-on branch instead of free look.
	/// </summary>
	public Transform target;	
	/// <summary>
	/// Created by VarInitialize as an empty object, then moved each free-look frame to the end of
	/// the camera's view ray.
	/// </summary>
	protected Transform aimTarget;

	//Camera control
	public bool playerCanRotate = true;
	public bool lockCamera = false;
	public bool isAxeYInvert = false;
	public bool isCameraReset = false;
	/// <summary>
	/// Yaw in degrees. Update wraps it so that a value below 0 becomes 359.9 and a value above 360
	/// becomes 0.1.
	/// </summary>
	public float angleH = 0.0f;
	/// <summary>
	/// Pitch in degrees, clamped to minVerticalAngle..maxVerticalAngle and applied negated as the x
	/// Euler angle.
	/// </summary>
	public float angleV = 0.0f;
	
	/// <summary>
	/// Set to this object's own transform by VarInitialize.
	/// </summary>
	private Transform cam;		
	/// <summary>
	/// After VarInitialize this holds every layer except the player's layer and Ignore Raycast; it
	/// filters the aim ray.
	/// </summary>
	private LayerMask mask;				
	/// <summary>
	/// Only its height is smoothed, because x and z are copied from the player every frame.
	/// </summary>
	private Vector3 smoothPlayerPos;		
	/// <summary>
	/// True while R3 recentering eases the angles back; it blocks free-look input.
	/// </summary>
	private bool ReplaceCamera;
	/// <summary>
	/// Player yaw captured when R3 is released; recentering drives angleH to it.
	/// </summary>
	private float playerRotation;
	/// <summary>
	/// Recentering speed in degrees per second, set to 500 for yaw; pitch moves at one fifth of it,
	/// 100.
	/// </summary>
	private float replacementCameraVelocity;
	/// <summary>
	/// Both flags must be set before Update ends the recentering and clears them.
	/// </summary>
	private bool hasResetAngleH;
	private bool hasResetAngleV;
	
	//dynamic cam offset
	[Header("Dynamique Cam Offset")]
	public Vector3 CamOffsetDashing;
	/// <summary>
	/// These offsets are blended into camOffset at the end of LateUpdate, chosen by dash and
	/// balance state.
	/// </summary>
	public Vector3 CamOffsetRunning;
	public Vector3 CamOffsetOmbre;
	public Vector3 CamOffsetLumiere;
	public Vector3 CamOffsetNeutre;
	private float x;
	private float y;
	private float xSmooth = 0.0f;
	private float ySmooth = 0.0f;
	private float xVelocity;
	private float yVelocity;
	
	//cinematic
	public bool cameraCinematic = false;
	
	//Script-wide variables
	public float smoothingTime 		  = 10.0f;
	/// <summary>
	/// Turned by the yaw only, never by the pitch.
	/// </summary>
	public Vector3 pivotOffset 		  = new Vector3(0.2f, 0.7f, 0.0f);	//How much to translate from the character (sideways)
	public Vector3 camOffset   		  = new Vector3(0.0f, 0.7f, -3.4f);	//How much to translate from the character (height, distance from character)
	/// <summary>
	/// Anchor near the player from which the orbit distance is measured and eased.
	/// </summary>
	public Vector3 closeOffset 		  = new Vector3(0.35f, 1.7f, 0.0f);	//Same as above, but this is the close version. Used when colliding with objects
	/// <summary>
	/// Multiplied by the clamped stick value and camDeltaTime: full deflection with camDeltaTime
	/// 0.02 adds 16 degrees in a frame.
	/// </summary>
	public float horizontalAimingSpeed 		= 800.0f; 					//Horizontal turn speed
	public float verticalAimingSpeed  		= 800.0f; 					//Vertical turn speed
	public float maxVerticalAngle 	  		= 80.0f;					//Camera max clamp angle
	public float minVerticalAngle 	  		= -80.0f;					//Camera min clamp angle
	public float mouseSensitivity     		= 0.3f;						//How sensitive the mouse is, influences the orbit speed
	
	
	/// <summary>
	/// Eased length from closeOffset's anchor to the camera. VarInitialize starts it at 3.
	/// </summary>
	private float maxCamDist = 1.0f;
	/// <summary>
	/// Lerp factors applied once per frame with no time scaling: 0.1 closes 10% of the remaining
	/// gap each frame.
	/// </summary>
	public float transitionSpeedToDash = 0.1f;
	public float transitionSpeedToRun = 0.05f;
	public float transitionSpeedToOmbre = 0.05f;
	public float transitionSpeedToLight = 0.05f;
	public float transitionSpeedToNeutre = 0.05f;
	
	
	//area cam variable


	private float xSpeed = 1.0f;
	private float ySpeed = 1.0f;
	private float yMinLimit = -20.0f;
	private float yMaxLimit = 80.0f;
	private float smoothTime = 0.3f;
	/// <summary>
	/// Lock-on only: horizontal distance kept behind the player.
	/// </summary>
	public float distance = 10.0f;
	private Vector3 posSmooth = Vector3.zero;
	private Vector3 posVelocity = Vector3.zero;
	
	public float zOffset = 3.0f;
	public float height = 5.0f;
	/// <summary>
	/// Multiplied by Time.deltaTime to form a per-frame lerp factor in lock-on mode.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	

	
	
	/// <summary>
	/// Sets the static instance in Awake, so other scripts can reach it in their Start.
	/// </summary>
	void Awake () {
		iTween.Init(gameObject);
		instance = this;
	}
	

	// Initializations
	void Start ()
	{
		Screen.showCursor = false;
		
		// The stored string must be exactly "true" to invert the vertical axis; any other value,
		// or no stored value, leaves it normal.
		if(PlayerPrefs.GetString("YAxis") == "true")
		{
			isAxeYInvert = true;
		
		}
		else
		{
			isAxeYInvert = false;
			
		}
		
		// The fade overlay is created before anything else runs; the scene then fades in from
		// fully opaque over one second.
		iTween.CameraFadeAdd();
		VarInitialize();
		iTween.CameraFadeDepth(10);
		iTween.CameraFadeFrom(1f,1f);
	}
	
	/// <summary>
	/// Moves the player to ThirdPersonControllerCS's last respawn point and subtracts fallDamage
	/// from the health gauge. When refill is true it adds the second dash duration to the dash
	/// counter. The camera itself is not moved and follows on the next LateUpdate.
	/// </summary>
	public void RespawnPlayer(float fallDamage, bool refill)
	{
        Debug.Log("Aie");
        player.transform.position = ThirdPersonControllerCS.instance.lastRespawnPoint.transform.position;
        lifeGauje.instance.hp -= fallDamage;
		
        if(refill)
        	Dash.instance.t += Dash.instance.dashDuration[1];
	}
	
	static void ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
	}
	
	/// <summary>
	/// Runs after Update so it reads the final player position of the frame. While cameraCinematic
	/// is true nothing here runs, so a coroutine's iTween move fully controls the transform.
	/// </summary>
	void LateUpdate ()
	{
		Vector3 vTargetOffset;

		vTargetOffset = new Vector3();
		
		if(!cameraCinematic)
		{
			if(target)
			{		
				playerCanRotate = false;
		
				xSmooth = Mathf.SmoothDamp (xSmooth, x, ref xVelocity, smoothTime);
				ySmooth = Mathf.SmoothDamp (ySmooth, y, ref yVelocity, smoothTime);
				
				ClampAngle(ySmooth, yMinLimit, yMaxLimit);
				
				posSmooth = (target.position + player.position) / 2f;
				
				// The focus point takes the player's own height, so LookAt turns the player only
				// around the vertical axis.
				Vector3 targetFocus = new Vector3(target.position.x, player.position.y, target.position.z);
				player.LookAt(targetFocus);
				transform.LookAt(player.position);
				
				// The desired yaw is 40 degrees less than the player's facing; a player facing 90
				// gives a wanted yaw of 50.
				float wantedRotationAngle = player.eulerAngles.y - 40;
				float wantedHeight = player.position.y + 2;
				
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
				   
				// With rotationDamping 3 at about 60 frames per second the factor is near 0.05, so
				// about 5% of the gap closes each frame, taking the short way across 0/360.
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);		// Damp the rotation around the y-axis
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);						// Damp the height
				
				// The camera starts from the player and steps back distance units along the damped
				// yaw; at yaw 0 and distance 10 it ends 10 units toward negative z, then is raised
				// by height.
				transform.position = player.position;
				transform.position -= Quaternion.Euler(0, currentRotationAngle, 0) * Vector3.forward * distance;			
				
				//Move the camera
				transform.position = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);
				
				// Looking at the target after placement keeps the target framed with the player in
				// the foreground.
				transform.LookAt(target);
				
				HandleCamviewCollisions();
				
					
		
			}
	
			else
			{
				// Set just before the check, so free-look input is read in this branch unless the
				// camera is recentering.
				playerCanRotate = !ReplaceCamera;
				
				// Input is read only when no recentering is running.
				if(playerCanRotate)
				{
					angleH += Mathf.Clamp(Input.GetAxis("HorizontalLook"), -1f, 1f) * horizontalAimingSpeed * TimeManager.instance.camDeltaTime;
					
					// When inverted, the same input is multiplied by -1.
					if(!isAxeYInvert)
						angleV += Mathf.Clamp(Input.GetAxis("VerticalLook"), -1f, 1f) * verticalAimingSpeed * TimeManager.instance.camDeltaTime;
					else
						angleV += Mathf.Clamp(Input.GetAxis("VerticalLook"), -1f, 1f) * verticalAimingSpeed * TimeManager.instance.camDeltaTime * -1f; 
				}
		
		
				angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
				
				
				//Set camera orientation
				float ting = (aimTarget.position - cam.position).magnitude;
				Quaternion camYRotation = Quaternion.Euler(-angleV, angleH, 0);
				Quaternion aimRotation = Quaternion.Euler(0, angleH, 0);
				// Orientation follows the angles immediately; only the position is smoothed.
				cam.rotation = camYRotation;
				
				
				//Orbit position
				smoothPlayerPos = Vector3.Lerp(smoothPlayerPos, player.position, smoothingTime * TimeManager.instance.camDeltaTime);
				smoothPlayerPos.x = player.position.x;	//Lock x
				smoothPlayerPos.z = player.position.z;	//Lock z
				
				Vector3 aimPivotPos = smoothPlayerPos + aimRotation * pivotOffset;
				// Desired position: the smoothed player position, plus pivotOffset turned by yaw,
				// plus camOffset turned by yaw and pitch. At angleH 0 and angleV 0 with the
				// default offsets, this puts the camera 0.2 to the side, 1.4 up and 3.4 back.
				Vector3 camPos = smoothPlayerPos + aimRotation * pivotOffset + camYRotation * camOffset;	
				
				
				// The direction from the close anchor to the desired point is used at once, while
				// the length maxCamDist eases toward it at 5 × camDeltaTime per frame.
				Vector3 closeDist = player.position + aimRotation * closeOffset;				
				float OffsetDist = Vector3.Distance(camPos, closeDist);
				maxCamDist = Mathf.Lerp(maxCamDist, OffsetDist, 5 * TimeManager.instance.camDeltaTime);
				
				RaycastHit hit;
				Vector3 CamToPlayer = (camPos - closeDist) / OffsetDist;
				cam.position = closeDist + CamToPlayer * maxCamDist;
				
				
				// Collision handling may pull the camera in after the orbit placement and before
				// the aim ray is cast.
				HandleCamviewCollisions();	//Adjust camera to collision
				
				//End point of the cameraRay
				float rayDistance;
				// A masked ray of up to 100 units. On a hit the aim point goes 0.05 beyond the
				// surface; otherwise it goes at least 5 units out, or the previous aim distance if
				// that is longer.
				if(Physics.Raycast(cam.position, cam.forward, out hit, 100.0f, mask))
					rayDistance = hit.distance + 0.05f;
				else
					rayDistance = Mathf.Max(5.0f, ting);
				
				//Set aiming position
				aimTarget.position = cam.position + cam.forward * rayDistance;
			}
			
			
			
			//Changement de l'offset de la Cam en fonction du cote du perso 
			
			//if player dashing, go cam offset behind as hightest as possible
			if(Dash.instance.isDashing && Dash.instance.isClimbing)
				camOffset = CamOffsetDashing;
			else if(Dash.instance.isDashing)
				camOffset = Vector3.Lerp(camOffset, CamOffsetDashing, transitionSpeedToDash);
			else if(Balance.instance.balance == 1)
				camOffset = Vector3.Lerp(camOffset, CamOffsetOmbre, transitionSpeedToOmbre);
			else if(Balance.instance.balance == -1)
				camOffset = Vector3.Lerp(camOffset, CamOffsetLumiere, transitionSpeedToLight);
			else if(Balance.instance.balance == 0)
				camOffset = Vector3.Lerp(camOffset, CamOffsetNeutre, transitionSpeedToNeutre);
				
		}
	}
	
	
	/// <summary>
	/// Sets angleV, shifts the camera and aim point by the player's movement since
	/// oldPlayerPosition, then runs one free-look placement at once. VarInitialize calls it with
	/// the current player position, so the shift is zero and the pitch is 10.
	/// </summary>
	public void SetNewOrientation(float newH, float newV, Vector3 oldPlayerPosition)
	{
		angleV = newV;
		
		Vector3 displacementDuringUncontrol = player.position - oldPlayerPosition;
		
		aimTarget.position += displacementDuringUncontrol;
		cam.position += displacementDuringUncontrol;
	
		angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
		
		
		//Set camera orientation
		float ting = (aimTarget.position - cam.position).magnitude;
		Quaternion camYRotation = Quaternion.Euler(-angleV, angleH, 0 );
		Quaternion aimRotation = Quaternion.Euler(0, angleH, 0 );
		cam.rotation = camYRotation;
		
		
		//Orbit position
		smoothPlayerPos = Vector3.Lerp(smoothPlayerPos, player.position, 1);
		smoothPlayerPos.x = player.position.x;	//Lock x
		smoothPlayerPos.z = player.position.z;	//Lock z
		
		Vector3 aimPivotPos = smoothPlayerPos + aimRotation * pivotOffset;
		Vector3 camPos = smoothPlayerPos + aimRotation * pivotOffset + camYRotation * camOffset;	
		
		
		Vector3 closeDist = player.position + aimRotation * closeOffset;				
		float OffsetDist = Vector3.Distance(camPos, closeDist);
		// Unlike the position, the orbit length still eases here, starting from VarInitialize's
		// value of 3.
		maxCamDist = Mathf.Lerp(maxCamDist, OffsetDist, 5 * TimeManager.instance.camDeltaTime);
		
		RaycastHit hit;
		Vector3 CamToPlayer = (camPos - closeDist) / OffsetDist;
		cam.position = closeDist + CamToPlayer * maxCamDist;
			
		HandleCamviewCollisions();	//Adjust camera to collision
		
		//End point of the cameraRay
		float rayDistance;
		if(Physics.Raycast(cam.position, cam.forward, out hit, 100.0f, mask))
			rayDistance = hit.distance + 0.05f;
		else
			rayDistance = Mathf.Max(5.0f, ting);
		
		//Set aiming position
		aimTarget.position = cam.position + cam.forward * rayDistance;
		
	}
	
	
	/// <summary>
	/// The yaw wrap runs before recentering, so recentering always starts from a wrapped angle.
	/// Overshoot is dropped: -2 becomes 359.9, not 358.
	/// </summary>
	void Update() {
		
		if(angleH < 0)  
		{
			angleH = 359.9f;
		}
		
		if(angleH > 360)
		{
			angleH = 0.1f;
		}
		
		// The toggle changes only the field; it is not written back to PlayerPrefs.
		if(Input.GetButtonDown("Select"))
		{
			isAxeYInvert = !isAxeYInvert;
			isCameraReset = true;
		
		}
		//if R3 is pressed when the player's speed is under 0.9f, then we reset the camera
		if(Input.GetButtonUp("R3") && ThirdPersonControllerCS.instance.moveSpeed < 0.9f)
		{
			ReplaceCamera = true;
			playerCanRotate = false;
			playerRotation = player.eulerAngles.y;
			replacementCameraVelocity = 500f;
		}
		
		if(ReplaceCamera)
		{
			// Once both axes have arrived, control returns to the player and the method exits for
			// that frame.
			if(hasResetAngleH && hasResetAngleV)
			{
				playerCanRotate = true;
				ReplaceCamera = false;
				hasResetAngleH = false;
				hasResetAngleV = false;
				return;
			}
			//Horizontal angle testing
			if(angleH != playerRotation)
			{

				
				// Yaw moves toward the target by plain numeric comparison. From 350 to 10 it
				// decreases through 340 degrees rather than crossing 360; passing the target
				// clamps to it and marks the axis done.
				if(playerRotation > angleH)
				{
					angleH += TimeManager.instance.camDeltaTime * replacementCameraVelocity;
					
					if(angleH > playerRotation)
					{
						angleH = playerRotation;
						hasResetAngleH = true;
					}
					
				}
				else if(playerRotation < angleH)
				{
					angleH -= TimeManager.instance.camDeltaTime * replacementCameraVelocity;
				
					if(angleH < playerRotation)
					{
						angleH = playerRotation;
						hasResetAngleH = true;
					}
					
				}
				
			}
			else
				hasResetAngleH = true;
			//Vertical angle testing
			if(angleV != 4.6f)
			{
				if(angleV < 4.6f)
				{
					angleV += TimeManager.instance.camDeltaTime * replacementCameraVelocity/5;
				
					if(angleV > 4.6f)
					{
						angleV = 4.6f;
						hasResetAngleV = true;
					}
				}
				else if(angleV > 4.6f)
				{
					angleV -= TimeManager.instance.camDeltaTime * replacementCameraVelocity/5;
					
					if(angleV < 4.6f)
					{
						angleV = 4.6f;
						hasResetAngleV = true;
					}
				}
				
			}
			else
				hasResetAngleV = true;
		}
	}
	
	/// <summary>
	/// Does nothing while climbing. Otherwise it takes the four corners of the near clip plane and,
	/// for each, casts a ray that starts dist ahead along the view direction and points back toward
	/// that corner. The camera is then moved so that the corner with the nearest hit lands on the
	/// hit surface.
	/// </summary>
	void HandleCamviewCollisions(){
		
		if(!Dash.instance.isClimbing)
		{
		
			float dist = Vector3.Distance(cam.position, player.position);
			
			Vector3 wallViewRay = cam.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0,0,cam.GetComponent<Camera>().nearClipPlane));
			Vector3 wallViewRay2 = cam.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1,1,cam.GetComponent<Camera>().nearClipPlane));
			Vector3 wallViewRay3 = cam.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0,1,cam.GetComponent<Camera>().nearClipPlane));
			Vector3 wallViewRay4 = cam.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1,0,cam.GetComponent<Camera>().nearClipPlane));
			
			Vector3 rayForward1 = cam.position - wallViewRay;
			Vector3 rayForward2 = cam.position - wallViewRay2;
			Vector3 rayForward3 = cam.position - wallViewRay3;
			Vector3 rayForward4 = cam.position - wallViewRay4;
			
			Debug.DrawRay(wallViewRay, cam.forward * dist);
			Debug.DrawRay(wallViewRay2, cam.forward * dist);
			Debug.DrawRay(wallViewRay3, cam.forward * dist);
			Debug.DrawRay(wallViewRay4, cam.forward * dist);
			
			
			
			RaycastHit hit;
			//une liste avec les 4 raycast en origin et direction
			var cameraRaycastLst = new System.Collections.Generic.List<Ray>();
			cameraRaycastLst.Add(new Ray(wallViewRay,cam.forward * dist));
			cameraRaycastLst.Add(new Ray(wallViewRay2,cam.forward * dist));
			cameraRaycastLst.Add(new Ray(wallViewRay3,cam.forward * dist));
			cameraRaycastLst.Add(new Ray(wallViewRay4,cam.forward * dist));
			
			//calcul de l'origine du raycast
			cameraRaycastLst[0] =	new Ray(cameraRaycastLst[0].origin + cam.forward * dist, -cameraRaycastLst[0].direction * dist);
			cameraRaycastLst[1] =	new Ray(cameraRaycastLst[1].origin + cam.forward * dist, -cameraRaycastLst[1].direction * dist);
			cameraRaycastLst[2] =	new Ray(cameraRaycastLst[2].origin + cam.forward * dist, -cameraRaycastLst[2].direction * dist);
			cameraRaycastLst[3] =	new Ray(cameraRaycastLst[3].origin + cam.forward * dist, -cameraRaycastLst[3].direction * dist);
			
			
			//on compare les 4raycasts origin jusqu'a une distance
			
			float shortestDistance = 1;
			int ind = 0;
			// Bits 8, 9, 10, 12, 13, 14 and 16 are set here and then inverted, so those layers are
			// ignored.
			int enemyLayer = 1 << 8 | 1 << 9 | 1 << 10 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 16;
			int wallLayer2 = ~enemyLayer;
			
			for(int i = 0; i < 4; i++)
			{
				if(Physics.Raycast(cameraRaycastLst[i], out hit, dist, wallLayer2))
				{
					float distanceFromOrigin = Vector3.Distance(cameraRaycastLst[i].origin, hit.point);
					// A hit 40% of the way from a ray's origin gives 0.4; the smallest fraction
					// wins and ind records its corner.
					float distOfHit = distanceFromOrigin/dist;
					shortestDistance = Mathf.Min(distOfHit, shortestDistance);
					if(shortestDistance == distOfHit)
						ind = i;
			
				}
			}
			
			
			Vector3 adjustCamer = new Vector3(0,0,0);
			if(shortestDistance != 1)
			{
	
				// The winning ray is cast again to get its hit point.
				if(Physics.Raycast(cameraRaycastLst[ind], out hit, dist, wallLayer2))
				{
					Debug.DrawRay(cameraRaycastLst[ind].origin, cameraRaycastLst[ind].direction * dist, Color.cyan);
					adjustCamer = hit.point;
				}
			}
			
			// Adding camera-minus-corner to the hit point places the camera so that this corner,
			// rather than the camera center, touches the surface.
			switch(ind)
			{
				case 0:
					adjustCamer += rayForward1;
					break;
				case 1:
					adjustCamer += rayForward2;
					break;
				case 2:
					adjustCamer += rayForward3;
					break;
				case 3:
					adjustCamer += rayForward4;
					break;
			}
			// When no ray hit, the camera stays where it was; ind is still 0 from its default.
			if(shortestDistance != 1)
			{
				cam.position = adjustCamer;
			}
			Debug.DrawRay(cam.position, wallViewRay - cam.position);
		
			Debug.DrawRay(cam.position, wallViewRay2 - cam.position);
		
			Debug.DrawRay(cam.position, wallViewRay3 - cam.position);

			Debug.DrawRay(cam.position, wallViewRay4 - cam.position);
		
			}

	
	}



	void GetAngles ()
	{
		if (Input.GetButtonDown("360_BackButton")) 
		{
		} 
	}

	//ici, ajout d'un empty au point 0,0,0 dans le monde, à lier avec le target
	void VarInitialize ()
	{
		playerCanRotate = true;
		
		// A new empty object, created at the world origin, becomes the aim point.
		GameObject cameraTarget = new GameObject();
		aimTarget = cameraTarget.transform;
		// Selects the player's layer and Ignore Raycast, then inverts the selection so the aim ray
		// skips them.
		mask = 1 << player.gameObject.layer | 1 << LayerMask.NameToLayer("Ignore Raycast");
		mask = ~mask;
		cam = transform;
		
		smoothPlayerPos = player.position;
		
		
		maxCamDist = 3;
		
		SetNewOrientation(0.0f, 10.0f, player.position );
	}
	
	/// <summary>
	/// Like the other path coroutines, it sets cameraCinematic and calls TimeManager's cinematic
	/// start, then reverses both at the end. Here the 5-second path gets a 6.5-second wait, and the
	/// intro flags are cleared afterwards.
	/// </summary>
	IEnumerator IntroCameraPath() 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();

		iTween.CameraFadeFrom(1,1);
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("introPath"),"time", 5.0f, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 1.0f));	//Fait prendre le trajet a la cam
           
		yield return new WaitForSeconds(6.5f);
            
		iTween.CameraFadeFrom(0.5f,2);
		TimeManager.instance.StopCinematic();
		cameraCinematic = false;
		IntroductionFTUE.instance.inIntro = false;
		IntroductionFTUE.instance.readyForAnimation = false;
	}
	

	/// <summary>
	/// Waits the full 8-second path, then until the A button is held, before ending the cinematic.
	/// </summary>
	IEnumerator DoCameraPath(string pathName) 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		iTween.CameraFadeFrom(1,1);
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName),"time", 8, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
           
		yield return new WaitForSeconds(8.0f);
		
		// Starting by name and yielding on the result makes this coroutine wait until
		// WaitForUserInput completes; passing false keeps the dialogue GUI visible.
		yield return StartCoroutine("WaitForUserInput", false); //Attend que le joueur inpute un bouton
            
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		
	}
	
	/// <summary>
	/// Same flow as DoCameraPath, but it shows the first tutorial popup first, and the popup stays
	/// enabled afterwards.
	/// </summary>
	IEnumerator TutoCameraPath(string pathName) 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		iTween.CameraFadeFrom(1,1);
		
		//On fait apparaitre l'icone des objectif
		FTUEImgHolder.instance.Enable();
		FTUEImgHolder.instance.myGUITexture.texture = FTUEImgHolder.instance.tutoPopUps[0];
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName),"time", 8, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
		
		            
		yield return new WaitForSeconds(8.0f);
		
		yield return StartCoroutine("WaitForUserInput", false); //Attend que le joueur inpute un bouton
            
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		
	}
	
	IEnumerator TutoCameraPath2() 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		iTween.CameraFadeFrom(1,1);
		
		FTUEImgHolder.instance.Disable();
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("tutoPath2"),"time", 6, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
           
		yield return new WaitForSeconds(6.0f);
    
		DialoguesHolder.instance.Enable();
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[0];
		
		DialogMorrigan.instance.PlayDialMorrigan(2);
		
		yield return new WaitForSeconds(2.0f);
		
		//Dialogue de Morrigan Index 3
		DialogMorrigan.instance.PlayDialMorrigan(3);
		
		yield return new WaitForSeconds(6.5f);
		
		DialoguesHolder.instance.Disable();	
		
		iTween.StopByName(gameObject, "MoveTo");
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("tutoPath3"),"time", 8, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.75f));	//Fait prendre le trajet a la cam
		
		yield return new WaitForSeconds(8.0f);
    
		DialoguesHolder.instance.Enable();
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[1];
		
		DialogMorrigan.instance.PlayDialMorrigan(4);
		
		yield return new WaitForSeconds(4.0f);
		
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		
		DialoguesHolder.instance.Disable();
		
		//Set UI
		ObjectifsImgHolder.instance.Enable();
		ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[0];
		
	}
	
	/// <summary>
	/// Same flow as TutoCameraPath on the tutoPath4 path.
	/// </summary>
	IEnumerator TutoCameraPath3() 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		iTween.CameraFadeFrom(1,1);
		
		FTUEImgHolder.instance.Enable();
		FTUEImgHolder.instance.myGUITexture.texture = FTUEImgHolder.instance.tutoPopUps[0];
		//On fait apparaitre l'icone des objectif
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("tutoPath4"),"time", 8, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
		            
		yield return new WaitForSeconds(8.0f);
		
		yield return StartCoroutine("WaitForUserInput", false); //Attend que le joueur inpute un bouton
            
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		
	}
	
	/// <summary>
	/// Hides the objectives, flies a 15-second path, then shows objectives image 4 and starts the
	/// second ambient track.
	/// </summary>
	IEnumerator TutoCameraPath4() 
	{
		ObjectifsImgHolder.instance.Disable();
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		iTween.CameraFadeFrom(1,1);
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("tutoPath5"),"time", 15, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
		            
		yield return new WaitForSeconds(15.0f);
    
		ObjectifsImgHolder.instance.Enable();
		ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[4];
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		MusicAmbientFTUE02.instance.PlayMusicFtue02();

	}
	
	
	
	/// <summary>
	/// Shows dialogue box 7 and accepts the A button after 3 seconds, while the 8-second path may
	/// still be running.
	/// </summary>
	IEnumerator WallDarkInfos() 
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		iTween.CameraFadeFrom(1,1);
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.dialoguesBox[7];
		DialoguesHolder.instance.Enable();
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("WallDarkInfos"),"time", 8, "easetype", iTween.EaseType.linear, "orienttopath", true,"lookahead", 0.5f));	//Fait prendre le trajet a la cam
		            
		yield return new WaitForSeconds(3.0f);
	
		yield return StartCoroutine("WaitForUserInput", false); //Attend que le joueur inpute un bouton
            
		iTween.CameraFadeFrom(1,1);
		
		TimeManager.instance.StopCinematic();
		
		cameraCinematic = false;
		DialoguesHolder.instance.Disable();
		
	}
	
	/// <summary>
	/// Polls every frame; GetButton is true while the button is held, so a press already held ends
	/// the wait at once.
	/// </summary>
	IEnumerator WaitForUserInput(bool disableGUI)
	{
		while(!Input.GetButton("A"))
		{
			yield return 0;
		}
		
		if(disableGUI)
			DialoguesHolder.instance.Disable();
	}
	
	IEnumerator CameraFade()
	{
		iTween.CameraFadeFrom(1,4);
		yield return 0;
	}
	
	IEnumerator CameraFade2()
	{
		iTween.CameraFadeFrom(1,1);
		yield return 0;
	}
	
	/// <summary>
	/// Depth 0 is set before fading to fully opaque over 5 seconds.
	/// </summary>
	IEnumerator CameraEndFade()
	{
		iTween.CameraFadeDepth(0);
		iTween.CameraFadeTo(1,5);
		yield return 0;
	}
	
	/// <summary>
	/// Uses ShootManager's tempEnemy and moves toward a point 2 units behind the enemy's facing for
	/// about one second of Time.deltaTime, looking at the enemy. After that it triggers the burst,
	/// waits one second, and ends the cinematic, stun, bullet time and tutorial event.
	/// </summary>
	IEnumerator DoCameraCustomEvent()
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
	
		GameObject tempEnemy = ShootManager.instance.tempEnemy;
		
		Vector3 targetPos = (tempEnemy.transform.position - tempEnemy.transform.forward * 2.0f);
		float t = 0.0f;
		while(t < 1.0f)
		{
			t += Time.deltaTime;
			// MoveUpdate is called every frame with a 3-second time, so the camera eases toward
			// the point and does not arrive in one step.
			iTween.MoveUpdate(gameObject, targetPos, 3.0f);
			transform.LookAt(tempEnemy.transform.position);
			yield return 0;
		}
		
		ShootManager.instance.DoFTUEBurst(tempEnemy);
		
		yield return new WaitForSeconds(1.0f);
		iTween.CameraFadeFrom(1,1);
		TimeManager.instance.StopCinematic();
		cameraCinematic = false;
		lightBombManager.instance.StopStunFTUE();
		TimeManager.instance.StopBulletTime();
		TimeManager.instance.DisableFTUEEvent();
	}
	
	/// <summary>
	/// Approaches a point 1 unit behind the altar's facing for 5 seconds while showing tutorial
	/// textures 18 and 19. It then sends AltarEffect to the child named "altar collider" under the
	/// altar's parent.
	/// </summary>
	IEnumerator DoCameraAltarEvent(GameObject altar)
	{
		cameraCinematic = true;
		
		TimeManager.instance.DoCinematic();
		
		FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[18];
		FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[19];
		FTUEGUI.instance.Enable();
		
		
		
		Vector3 targetPos = (altar.transform.position - altar.transform.forward);
		float t = 0.0f;
		while(t < 5.0f)
		{
			t += Time.deltaTime;
			iTween.MoveUpdate(gameObject, targetPos, 15.0f);
			transform.LookAt(altar.transform.position);
			yield return 0;
		}

		FTUEGUI.instance.Disable();
		altar.transform.parent.transform.FindChild("altar collider").gameObject.SendMessage("AltarEffect");
			
		
		yield return new WaitForSeconds(1.0f);
		iTween.CameraFadeFrom(1,1);
		TimeManager.instance.StopCinematic();
		cameraCinematic = false;
		TimeManager.instance.StopBulletTime();
		
	}
	

} // PFA_CamControl3 CS
