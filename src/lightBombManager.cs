/*
 * Drives the player's L1 power, branching every frame on Balance.instance.balance. At zero or
 * below, pressing L1 spawns a preview that follows the feedback raycast object. Releasing L1
 * replaces the preview with a small bomb at balance 0 or a full bomb otherwise, sets its AoE, and
 * consumes a gauge slot. Above zero, pressing L1 stuns ShootManager's current target, points the
 * camera at it and drains the gauge. StopStunMono ends the stun on release, when the enemy gets
 * too far away, or when the enemy is gone.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class lightBombManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other scripts can reach this component before their Start runs.
	/// </summary>
	public static lightBombManager instance;

	[Tooltip("Drag n drop le feedbackraycast qui est dans le prefab du perso")]
	public GameObject feedBackRaycast;

	[Tooltip("Drag n drop le prefab de la lightbomb")]
	public GameObject lightBombPrefab;
	public GameObject lightBombSmallPrefab;
	public GameObject lightBombProjectionPrefab;
	public float rangeOfEffet;

	[Tooltip("Durée du cool down")]
	public float lightBombCD;
	
	public bool canShootLightBomb = true;
	
	private GameObject bombProjection;
	private GameObject bombFocus;

	private GameObject focusedEnemy;

	public LayerMask LDMask;
	[Tooltip("X = light, Y = No pouvoir, Z = Dark")]
	public Vector3 RangesOfEffect;

	private SfxLightBomb _scriptSfxLightBomg;
	private SfxPlayerDarkStun _scriptSfxDarkStun;

	/// <summary>
	/// Marks a stun started in Update, so that a focused enemy that disappears can still be cleaned
	/// up.
	/// </summary>
	private bool _fxIsRunning;

	void Awake(){
		instance = this;
	}

	void Start(){
		// Looks up the feedback object by name; Update repeats this lookup every frame, replacing
		// any inspector value.
		feedBackRaycast = GameObject.Find ("New Game Object");
		if (ThirdPersonControllerCS.instance.inInterativeCutScene) {
			canShootLightBomb = false;
		}

		// Needs an AUDIO_PlayerPowers-tagged object carrying SfxPlayerDarkStun to exist when Start
		// runs.
		_scriptSfxDarkStun = GameObject.FindGameObjectsWithTag ("AUDIO_PlayerPowers").Where (go => go.GetComponent<SfxPlayerDarkStun> () != null).FirstOrDefault ().GetComponent<SfxPlayerDarkStun> ();
	}

	/// <summary>
	/// Maps balance to a range: -1 uses x, 0 uses y, 1 uses z; any other value keeps the previous
	/// range.
	/// </summary>
	void UpdateRangesOfEffect () {
		if (Balance.instance.balance == -1) {
			rangeOfEffet = RangesOfEffect.x;
		} else if (Balance.instance.balance == 0) {
			rangeOfEffet = RangesOfEffect.y;
		} else if (Balance.instance.balance == 1) {
			rangeOfEffet = RangesOfEffect.z;
		}
	}

	public Vector3 projectionPosition;


	/// <summary>
	/// Drops a pending preview without consuming a slot.
	/// </summary>
	public void Reset()
	{
		if (bombProjection != null)
		{
			Destroy(bombProjection);
		}
	}

	void Update () {
		// While paused no input is read, so a held preview stays where it was.
		if(TimeManager.instance.gamePaused) return;
		UpdateRangesOfEffect ();
		feedBackRaycast = GameObject.Find ("New Game Object");
		if (Balance.instance.balance <= 0) {
			projectionPosition = new Vector3(feedBackRaycast.transform.position.x, feedBackRaycast.transform.position.y, feedBackRaycast.transform.position.z);


			// Pressing L1 only spawns the preview; the slot is spent on release.
			if (Input.GetButtonDown ("L1") && canShootLightBomb && !Dash.instance.isDashing && LightBombGauge.instance.currentSlot > 0) {
				
				bombProjection = Instantiate (lightBombProjectionPrefab, projectionPosition, Quaternion.identity) as GameObject;
			}
			
			// Requiring bombProjection means a release with no preview from a prior press fires
			// nothing.
			if (Input.GetButtonUp ("L1") && canShootLightBomb && !Dash.instance.isDashing && LightBombGauge.instance.currentSlot > 0 && bombProjection != null) {
				GameObject bomb;
				if(Balance.instance.balance == 0){ //if we're in the middle state, we shoot a small bomb
					bomb = Instantiate (lightBombSmallPrefab, projectionPosition, Quaternion.identity) as GameObject;
				}else{
					bomb = Instantiate (lightBombPrefab, projectionPosition, Quaternion.identity) as GameObject;
				}
				
				// Uses the range picked this frame, e.g. RangesOfEffect.y at balance 0.
				bomb.GetComponent<LightExplosionBehaviour> ().AoE = rangeOfEffet;
				
				Destroy (bombProjection);
				
				LightBombGauge.instance.SlotConsumed ();
			}
			
			// Keeps the preview on the feedback point and removes it once L1 is up, including
			// releases where firing was blocked.
			if(bombProjection != null){
				bombProjection.transform.position = projectionPosition;
				
				if(!Input.GetButton("L1")){
					Destroy(bombProjection);
				}
			}
		}else{
			
			// Needs a target from the ShootManager on this object, attacks and powers allowed, and
			// a free slot.
			if(Input.GetButtonDown("L1") && canShootLightBomb  && this.GetComponent<ShootManager>().tempEnemy != null && ShootManager.instance.canUseAttack && ShootManager.instance.canUsePowers && LightBombGauge.instance.currentSlot > 0){
				focusedEnemy = this.GetComponent<ShootManager>().tempEnemy;
				// An enemy without Cac is expected to carry EnemyDist.
				if (focusedEnemy.GetComponent<Cac>() != null) {
					focusedEnemy.GetComponent<Cac>().SetStunValue(true);
				} else {
					focusedEnemy.GetComponent<EnemyDist>().SetStunValue(true);
				}
				PFA_CamControl3.instance.target = focusedEnemy.transform;

				_scriptSfxDarkStun.StartDarkStun();

				_fxIsRunning = true;

				LightBombGauge.instance.StartCoroutine("ConsumeMonoStun");
				VibrationManager.instance.SetVibration(0.2f, 0.2f);
			}

			// Holding L1 while the enemy moves past distanceToUsePowers breaks the stun.
			if(Input.GetButton("L1") && focusedEnemy != null && !Dash.instance.isDashing && Vector3.Distance(this.gameObject.transform.position, focusedEnemy.transform.position) > ShootManager.instance.distanceToUsePowers){
				StopStunMono();
			}
			
			if(Input.GetButtonUp("L1") && canShootLightBomb && !Dash.instance.isDashing && Balance.instance.balance == 1 && focusedEnemy != null){
				StopStunMono();
			}
			
			// Covers an enemy destroyed mid-stun; the release sound plays here because
			// StopStunMono only plays it when an enemy remains.
			if(focusedEnemy == null && _fxIsRunning != false){
				_scriptSfxDarkStun.ReleaseDarkStun();
				StopStunMono();
			}
		}
	}
	
	/// <summary>
	/// With no focused enemy, only the camera, gauge and vibration are reset.
	/// </summary>
	public void StopStunMono(){
		_fxIsRunning = false;
		
		if(focusedEnemy != null){
			focusedEnemy.SendMessage("StopStun");
			_scriptSfxDarkStun.ReleaseDarkStun();
			focusedEnemy = null;
		}
		
		PFA_CamControl3.instance.target = null;
		PFA_CamControl3.instance.SetNewOrientation(Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.x, transform.position);
		LightBombGauge.instance.StopCoroutine("ConsumeMonoStun");
		LightBombGauge.instance.StartCoroutine("RefillSlot");
		VibrationManager.instance.SetVibration(0.0f, 0.0f);
	}

	/// <summary>
	/// Same reset as StopStunMono, but it never messages an enemy and always plays the release
	/// sound.
	/// </summary>
	public void StopStunFTUE()
	{
		_fxIsRunning = false;

		_scriptSfxDarkStun.ReleaseDarkStun();

		focusedEnemy = null;

		PFA_CamControl3.instance.target = null;
		PFA_CamControl3.instance.SetNewOrientation(Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.x, transform.position);
		LightBombGauge.instance.StopCoroutine("ConsumeMonoStun");
		LightBombGauge.instance.StartCoroutine("RefillSlot");
		VibrationManager.instance.SetVibration(0.0f, 0.0f);
	}


	
	/// <summary>
	/// Blocks firing for lightBombCD seconds; it only runs when started as a coroutine.
	/// </summary>
	IEnumerator doCoolDown() {
		
		canShootLightBomb = false;
		yield return new WaitForSeconds(lightBombCD);
		canShootLightBomb = true;
	}
	
	/// <summary>
	/// Gives the distance straight down to the first LDMask hit, and 0 when nothing is below.
	/// </summary>
	float OffsetWithGround(Vector3 rawPosition){
		RaycastHit hit;
		if(Physics.Raycast(rawPosition, -Vector3.up, out hit, Mathf.Infinity, LDMask.value)){
			return hit.distance;
		}else{
			return 0;
		}
	}
}
