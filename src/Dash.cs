/*
 * Runs the player's hold-to-dash move and the wall climb that can happen during it. Each frame
 * Update first raycasts ahead and down to set canDash and canClimb, then starts a dash when R1 is
 * held with stick input. While dashing it spawns a pooled clone at the player, sets the controller
 * speed to dashSpeed and drains the gauge t. Releasing R1 or emptying the gauge calls StopDash,
 * which restores the player and starts the cooldown; the gauge refills while idle and is mirrored
 * into DashGauge.instance.hp as a percentage.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
public class Dash : MonoBehaviour {

	#region Variables
	//Singleton :

	public static Dash instance;

	//GENERAL
	[Header("")]
	Transform _transform;

	//DIVERS
	[Header("Divers")]
	RaycastHit climbHit;
	RaycastHit dashHit;
	RaycastHit groundHit;

	public LayerMask LDMask;

	public GameObject dashFX;
	public GameObject dashColliders;

	//DASH
	[Header("Dash Params")]
	[Range(0,30)]public float[] dashDistances;
	public float maxDashDistance;
	public float dashSpeed;

	[Header("Dash States")]
	public bool noObstacles;
	public bool canDash;
	public bool isDashing;

	//CLIMB

	[Header("Climb Params")]
	[Range(0,4)]public float maxClimbHeight;

	//STATES
	[Header("Climb States")]
	public bool nextToClimbWall;
	public bool facingClimbableWall;
	public bool canClimb;
	public bool isClimbing;
	GameObject wallInFront;

	ThirdPersonControllerCS playerControllerRef;
	CharacterController controllerRef;
	lightBombManager lightBombMngRef;

	int dashProjectionInstances;
	GameObject dashProjection;


	Vector3 dashDirectionPosition;

	GameObject viseur;

	/// <summary>
	/// Keeps the start sound and FOV widening to once per dash; StopDash clears it.
	/// </summary>
	bool hasPlayedDashStart;
	#endregion
	//DASH

	private bool coolDownDone = true;

    [Tooltip("Element 0 correspond a la duration si balance dark")]
    public float[] dashDuration;
	/// <summary>
	/// Gauge in player-time seconds: drains one per second while dashing and not climbing, and
	/// refills at 0.4 per second while idle.
	/// </summary>
	public float t;
	private bool checkDashDuration;
	public float currentDashDuration;
	public float coolDownDuration;

	private Vector3 startPosition;

	public bool isClimbingDown;
	public bool noGravity;

	private SfxPlayerDash _scripSfxDash;
 
	/// <summary>
	/// Instance and sibling components are set in Awake so other scripts can use them from their
	/// own Start.
	/// </summary>
	private void Awake() {
		instance = this;
		_transform = transform;
		playerControllerRef = GetComponent<ThirdPersonControllerCS>();
		controllerRef = GetComponent<CharacterController>();
		lightBombMngRef = GetComponent<lightBombManager>();
	}

	void Start() {
		viseur = GameObject.Find("New Game Object");
		Camera.main.GetComponent<BlurEffect>().enabled = false;

		// The gauge starts full.
		t = dashDuration[1];

		dashFX.SetActive(false);
		// Takes the SfxPlayerDash from the first AUDIO_PlayerPowers-tagged object that has one; at
		// least one must exist, since GetComponent is chained onto the FirstOrDefault result.
		_scripSfxDash = GameObject.FindGameObjectsWithTag ("AUDIO_PlayerPowers").Where (go => go.GetComponent<SfxPlayerDash> () != null).FirstOrDefault ().GetComponent<SfxPlayerDash> ();
	}

	#region Dash
	/// <summary>
	/// Widens by 2 per frame until 80 is reached; from 60 that takes 10 frames.
	/// </summary>
	IEnumerator IncreaseFOV() {
		while(Camera.main.fieldOfView < 80) {	
			Camera.main.fieldOfView += 2;			
			yield return 0;
		}
	}
	/// <summary>
	/// Narrows by 5 per frame until at most 60; from 80 that takes 4 frames.
	/// </summary>
	IEnumerator DecreaseFOV() {
		while(Camera.main.fieldOfView > 60) {
			Camera.main.fieldOfView -= 5;
			yield return 0;
		}
	}
	#endregion

	void Update() {
		if(TimeManager.instance.gamePaused)
			return;
		CheckObstaclesInFront();
		CheckFacingClimbableWall();
		CheckGround();

        // Balance 1 selects dashDuration[0]; every other value selects dashDuration[1].
        if(Balance.instance.balance == 1)
        {
            currentDashDuration = dashDuration[0];
        }
        else
        {
            currentDashDuration = dashDuration[1];
        }

		float _AxeH = Input.GetAxis ("Horizontal");
		float _AxeV = Input.GetAxis ("Vertical");

		if(wallInFront != null) {
			maxClimbHeight = wallInFront.renderer.bounds.size.y;
		}

        



		// A dash needs nonzero stick input to start, then stays on while R1 is held, until release
		// or an empty gauge.
		if (Input.GetButton ("R1") && canDash && !isDashing && !TimeManager.instance.inBulletTime && canDash) {
			if(_AxeV != 0 || _AxeH != 0) {
				isDashing = true;
				ViseurPlacement.instance.Disable();
				this.gameObject.layer = LayerMask.NameToLayer("PlayerDash");
				dashFX.SetActive(true);

				TimeManager.instance.DoBulletTime(false);

				ShootManager.instance.StopAttackLight();

                if(!hasPlayedDashStart)
				{
                    _scripSfxDash.StartSfxDash();
                    hasPlayedDashStart = true;
                    StartCoroutine("IncreaseFOV");
                }
 
			}
		}
		if(Input.GetButtonUp("R1") && isDashing) {
			_scripSfxDash.StopSfxDash();
			StopDash();
			TimeManager.instance.StopBulletTime();
		}
		if(isDashing) {
			VibrationManager.instance.SetVibration(0.5f,0.5f);
			dashFX.SetActive(true);
			// One pooled clone is placed at the player every dashing frame, so the trail's density
			// follows the frame rate.
			GameObject clone = ObjectPool.instance.GetPooledObject(); // instantiate the clone
			clone.transform.position = _transform.position;
			clone.transform.rotation = Quaternion.identity;
			clone.SetActive(true);

			playerControllerRef.moveSpeed = dashSpeed;

			_transform.FindChild("Arthya").gameObject.SetActive(false);

			// Reaching a climbable wall mid-dash cancels any pending StopClimb and starts
			// climbing.
			if(canClimb) {
				StopCoroutine("StopClimb");
				isClimbing = true;
				startPosition = _transform.position;
			}

			DashMaxDuration();

			ShootManager.instance.canUseAttack = false;
			lightBombMngRef.enabled = false;
		}else {
			ReloadDash();
			Camera.main.GetComponent<BlurEffect>().enabled = false;
			ShootManager.instance.canUseAttack = true;
			lightBombMngRef.enabled = true;
		}
		// Climbing rises dashSpeed units per player-second; each frame noObstacles holds starts
		// another 0.75 second StopClimb, so the first one to finish ends the climb.
		if(isClimbing) {
			_transform.position +=Vector3.up*dashSpeed*TimeManager.instance.playerDeltaTime;

			if(noObstacles) {
				StartCoroutine("StopClimb", 0.75f);
			}
		}

		if(isClimbingDown) {
			_transform.position -=Vector3.up*dashSpeed*TimeManager.instance.playerDeltaTime;
		}
	}
	/// <summary>
	/// Refills at 1/2.5 of player time and clamps to currentDashDuration: a 3 second duration
	/// refills from empty in 7.5 seconds. The clamp also trims t when the balance selects a shorter
	/// duration.
	/// </summary>
	void ReloadDash() {
		if(t < currentDashDuration) {
			t += TimeManager.instance.playerDeltaTime / 2.5f;
			DashGauge.instance.hp = (t / currentDashDuration)*100;
		}
		if(t > currentDashDuration) {
			t = currentDashDuration;
			DashGauge.instance.hp = (t / currentDashDuration) * 100;
		}
	}
	/// <summary>
	/// Climbing spends no gauge; once t drops below 0 the dash ends.
	/// </summary>
	void DashMaxDuration() {
		if(!isClimbing)
			t -=  TimeManager.instance.playerDeltaTime;
		
		DashGauge.instance.hp = (t / currentDashDuration)*100;

		if(t < 0) {
			StopDash();
			_scripSfxDash.StopSfxDash();
		}
	}
	IEnumerator StopClimb(float delay) {
		yield return new WaitForSeconds(delay);
		isClimbing = false;
	}
	float OffsetWithGround(Vector3 rawPosition) {
		RaycastHit _upHit;
		RaycastHit _downHit;
		float upHitDistance = 0;
		float downHitDistance = 0;
		bool aboveIsGround = false;
		bool belowIsGround = false;

		// SET DISTANCES

		if(Physics.Raycast(rawPosition, Vector3.up, out _upHit, LDMask)) {
			upHitDistance = _upHit.distance;
			aboveIsGround = false;
		} else {
			aboveIsGround = true;
		}
		if(Physics.Raycast(rawPosition, -Vector3.up, out _downHit, LDMask)) {
			downHitDistance = _downHit.distance;
			belowIsGround = false;
		} else {
			belowIsGround = true;
		}
		// UP & DOWN

		if(upHitDistance > downHitDistance) { // IF UP is greater
			return -downHitDistance;
		} else if(upHitDistance < downHitDistance) { // IF UP is lower
			return -downHitDistance;
		} else if(belowIsGround) {
			return 0;
		} else {
			return upHitDistance;
		}
	}
	/// <summary>
	/// Balance at or below 0 uses dashDistances[0], 1 uses dashDistances[1], any other value gives
	/// 0.
	/// </summary>
	float GetCurrentMaxDashDistance(int balance) {
		if(balance <= 0) {
			return dashDistances[0];
		} else if(balance.Equals(1)) {
			return dashDistances[1];
		} 
		return 0;
	}
	/// <summary>
	/// canDash stays false until this finishes, coolDownDuration seconds after StopDash.
	/// </summary>
	IEnumerator DoDashCoolDown() {
		coolDownDone = false;
		yield return new WaitForSeconds(coolDownDuration);
		coolDownDone = true;
	}
	/// <summary>
	/// Undoes what a dash set: FOV, layer, flags, bullet time, model, speed, FX, vibration and aim
	/// marker, then starts the cooldown.
	/// </summary>
	void StopDash() {
		StopCoroutine("IncreaseFOV");
		StartCoroutine("DecreaseFOV");
		this.gameObject.layer = LayerMask.NameToLayer("Player");
		isDashing = false;
		isClimbing = false;
		checkDashDuration = false;
		TimeManager.instance.StopBulletTime();
		_transform.FindChild("Arthya").gameObject.SetActive(true);
		playerControllerRef.moveSpeed = 0;
		hasPlayedDashStart = false;
        StartCoroutine("DoDashCoolDown");
		// Lifts the player by three frames' worth of dash speed as the dash ends.
		_transform.position +=Vector3.up*3*dashSpeed*TimeManager.instance.playerDeltaTime;
		dashFX.SetActive(false);
		VibrationManager.instance.SetVibration(0,0);
		ViseurPlacement.instance.ResetViseur();
	}
	// ------------ CHECK FUNCTIONS ------------- //
	void CheckGround() {
		// While dashing, not climbing and with noGravity off, pulls the player down at 0.1 of
		// dashSpeed whenever ground lies more than 0.1 below.
		if(Physics.Raycast(_transform.position,-Vector3.up,out groundHit,float.PositiveInfinity,LDMask.value) && groundHit.distance>0.1 && isDashing && !isClimbing && !noGravity) {
			_transform.position -=Vector3.up*0.1f*dashSpeed*TimeManager.instance.playerDeltaTime;
		}
	}
	/// <summary>
	/// Casts forward from 0.25 below the player, or from the player on the bridge. noObstacles
	/// turns true with no hit, or a hit at or past maxDashDistance or closer than 1; it turns false
	/// only for a non-climbable hit closer than 1 while not dashing, and a hit between 1 and
	/// maxDashDistance keeps the old value.
	/// </summary>
	void CheckObstaclesInFront() {
		Vector3 rayCastOrigin;

		if(FightMusicPlayer.instance.whereIam == "bridge")
            rayCastOrigin = _transform.position;
        else
            rayCastOrigin = _transform.position - 0.25f * Vector3.up;


		if(Physics.Raycast(rayCastOrigin, _transform.forward, out dashHit, float.PositiveInfinity, LDMask.value)) {
			if(dashHit.distance < maxDashDistance && dashHit.distance >= 1) { 
				maxDashDistance = GetCurrentMaxDashDistance(Balance.instance.balance);
			} else {
				maxDashDistance = GetCurrentMaxDashDistance(Balance.instance.balance);
				noObstacles = true;
			}
			if(dashHit.distance < 1 && dashHit.collider.gameObject.tag != "climbable") {
				if(!isDashing)
					noObstacles = false;
			}
		} else {
			maxDashDistance = GetCurrentMaxDashDistance(Balance.instance.balance);
			noObstacles = true;
		}

		// canDash also needs the cooldown done, L1 released, no cinematic and the Shot axis inside
		// its ±0.05 dead zone.
		if(noObstacles && !isDashing && coolDownDone && !Input.GetButton("L1") && !TimeManager.instance.inCinematic && Input.GetAxis("Shot") > -0.05f && Input.GetAxis("Shot") < 0.05f) {
			canDash = true;
		} else {
			canDash = false;
		}
	}
	void CheckFacingClimbableWall() {
		Vector3 rayCastOrigin;
		if(FightMusicPlayer.instance.whereIam == "bridge")
			rayCastOrigin = _transform.position - Vector3.up;
		else
			rayCastOrigin = _transform.position;


		// Only a hit tagged climbable within 3 units counts; on the bridge the ray starts one unit
		// lower.
		if(Physics.Raycast(rayCastOrigin, _transform.forward, out climbHit, float.PositiveInfinity, LDMask.value) && climbHit.transform.tag == "climbable" && climbHit.distance < 3) {
			facingClimbableWall = true;
			wallInFront = climbHit.transform.gameObject;
		}else {
			wallInFront = null;
			facingClimbableWall = false;
		}

		// canClimb is false while already climbing, so Update does not restart an ongoing climb.
		if(facingClimbableWall && !isClimbing) {
			canClimb = true;
		}else {
			canClimb = false;
		}
	}
}
