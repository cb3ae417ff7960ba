using UnityEngine;
using System.Collections;

/// <summary>
/// Ranged enemy controller layered on IADistance, the counterpart of Cac: shows power FX while
/// targeted, holds the enemy in place while stunned, scales nav speed for bullet time, and applies
/// slow or tag effects from the dash.
/// </summary>
public class EnemyDist : MonoBehaviour {

	/// <summary>
	/// Prefab carrying SfxEnemyDistance; a clone plays the death and vanish sounds where the enemy
	/// died and is destroyed after 5 seconds.
	/// </summary>
	public GameObject DistSounds;

	bool _soundsOn = false;

	LifeBar _scriptLifeBar;

	public bool _isStunned = false;
	bool _isSlowed = false;
	bool _isTagged = false;

	IADistance _scriptIADistance;
	LaunchAnim _scriptAnimManager;

	GameObject _fxNuit;
	GameObject _fxStunMono;
	public PKFxFX slowFx;
	public float slowTime = 3f;
	public float tagTime = 5f;

	float _lastLife = 100;

	float _stunDuration = 3;

	bool _inBulletTime = false;

	/// <summary>
	/// Stunning also makes IADistance call its allies, as Cac does with IACac.
	/// </summary>
	public void SetStunValue(bool value)
	{
		_isStunned = value;
		if (value)
		{
			_scriptIADistance.StartCoroutine("CallBackUp");
		}
	}

	public bool GetStatusTagged()
	{
		return _isTagged;
	}

	public GameObject GetFxNight()
	{
		return _fxNuit;
	}

	void Start() {
		_scriptIADistance = this.GetComponent<IADistance>();
		_scriptLifeBar = this.GetComponent<LifeBar>();
		// Same rig paths as the Caster branch of EnemyIA.
		_fxNuit = this.transform.FindChild("Ennemi_Distance_Pose_Neutre_V1/ENNEMI_RANGE/ENNEMI_DISTANCE_SKLTN/ENNEMI_DISTANCE_C_Root_jnt/ENNEMI_DISTANCE_C_MidSpine_jnt/ENNEMI_DISTANCE_C_Chest_jnt/fx tir nuit").gameObject;
		_fxStunMono = this.transform.FindChild("Ennemi_Distance_Pose_Neutre_V1/ENNEMI_RANGE/ENNEMI_DISTANCE_SKLTN/ENNEMI_DISTANCE_C_Root_jnt/ENNEMI_DISTANCE_C_MidSpine_jnt/ENNEMI_DISTANCE_C_Chest_jnt/Fx stun mono cible").gameObject;

		// The model is the direct child carrying LaunchAnim; its shooting clip's event calls
		// AnimEvents.CreateBulletDistEnemy, which fires IADistance's bullet.
		foreach (Transform child in this.transform)
		{
			if (child.GetComponent<LaunchAnim>() != null)
			{
				_scriptAnimManager = child.GetComponent<LaunchAnim>();
				break;
			}
		}

		_fxNuit.SetActive(false);
		_fxStunMono.SetActive(false);
	}

	void Update() {
		CheckFxStatus();

		if (_isStunned) {
			UpdateStatus();
		}

		CheckBulletTime();

		if (_scriptLifeBar.health <= 0 && !_soundsOn)
		{
			_soundsOn = true;
			GameObject temp = Instantiate(DistSounds) as GameObject;
			temp.transform.position = this.transform.position;
			temp.GetComponent<SfxEnemyDistance>().PlaySfxDeath();
			temp.GetComponent<SfxEnemyDistance>().PlaySfxDisparition();
			Destroy(temp, 5);
			slowFx.StopEffect();
		}
		else if (!_isStunned && _scriptLifeBar.health != _lastLife && _scriptIADistance.GetState() == "idle")
		{
			_scriptIADistance.UpdateState("attack");
		}
	}

	void CheckBulletTime() {
		if (TimeManager.instance.inBulletTime && !_isSlowed) {
			_scriptIADistance.GetNavhMesh().speed = _scriptIADistance.GetCurrentSpeed() * TimeManager.instance.otherTimeScale;
			_inBulletTime = true;
		} else if (_inBulletTime && !TimeManager.instance.inBulletTime) {
			_scriptIADistance.GetNavhMesh().speed = _scriptIADistance.GetCurrentSpeed() * TimeManager.instance.otherTimeScale;
			_inBulletTime = false;
		}
	}

	void CheckFxStatus() {
		if (ShootManager.instance.tempEnemy == this.gameObject) {
			if (Balance.instance.balance == 1 && Input.GetAxis("Shot") < -0.05f && ShootManager.instance.canUseDarkPower) {
				_fxNuit.SetActive(true);
			} else {
				_fxNuit.SetActive(false);
			}
			if (Balance.instance.balance > 0 && Input.GetButton("L1") && ShootManager.instance.canUsePowers && ShootManager.instance.canUseDarkPower) {
				_fxStunMono.SetActive(true);
			} else {
				_fxStunMono.SetActive(false);
			}
		} else {
			_fxNuit.SetActive(false);
			_fxStunMono.SetActive(false);
		}
	}

	/// <summary>
	/// IADistance reports "attacking" both while chasing and while shooting, so the shooting clip
	/// plays in both; cover and stun states have no name and keep the current clip.
	/// </summary>
	public void UpdateStatus() {
		if (!_isStunned) {
			switch (_scriptIADistance.GetState()) {
				case "idle":
					_lastLife = _scriptLifeBar.health;
					if (!_scriptIADistance.GetStatus()) {
						_scriptAnimManager.UpdateAnimState("Walk");
					} else {
						_scriptAnimManager.UpdateAnimState("Idle");
					}
					break;
				case "attacking":
					_scriptAnimManager.UpdateAnimState("AtkLeft");
					break;
			}
		} else {
			UpdateStunEffect();
		}
	}

	// Pinned where the stun caught it; the timer runs only while the stun is not held by a
	// targeted L1 lock.
	private Vector3 _stunPos;
	float _stunTimer = 0;
	void UpdateStunEffect() {
		if (_stunTimer == 0) {
			_scriptIADistance.UpdateState("stun");
			_stunPos = this.transform.position;
			if (ShootManager.instance.tempEnemy == this.gameObject && Balance.instance.balance > -1 && Input.GetButton("L1")) {
				_scriptAnimManager.UpdateAnimState("Lock");
			} else {
				_scriptAnimManager.UpdateAnimState("Stun");
			}
			_stunTimer += TimeManager.instance.otherDeltaTime;
		}
		this.transform.position = _stunPos;
		if (ShootManager.instance.tempEnemy == this.gameObject && Balance.instance.balance > -1 && Input.GetButton("L1")) {
			return;
		} else {
			_stunTimer += TimeManager.instance.otherDeltaTime;
		}
		_scriptIADistance.GetNavhMesh().destination = this.transform.position;
		_scriptIADistance.GetNavhMesh().Stop();
		if (_stunTimer > _stunDuration) {
			StopStun();
		}
	}

	// Also reached by lightBombManager's SendMessage("StopStun") when the mono stun is released.
	void StopStun() {
		_isStunned = false;
		_stunTimer = 0f;
		if (_scriptIADistance.CheckIfPlayerNearAfterStun()) {
			_scriptIADistance.UpdateState("attack");
		} else {
			_scriptIADistance.UpdateState("idle");
		}
		UpdateStatus();
	}

	public IEnumerator AffectedByDash(string effectType) {

		// One effect at a time; DashEffect restarts this every frame the enemy stays in the dash.
		if (_isSlowed || _isTagged) {
			yield break;
		}

		slowFx.StartEffect();
		if (effectType == "slow") {
			_isSlowed = true;
			_scriptIADistance.UpdateSpeed(_scriptIADistance.slowRunSpeed);
			yield return new WaitForSeconds(slowTime);
			_scriptIADistance.UpdateSpeed(_scriptIADistance.attackRunSpeed);
			_isSlowed = false;
		} else if (effectType == "tag") {
			// Tagged enemies take LifeBar's damageMultiplicator for tagTime.
			_isTagged = true;
			yield return new WaitForSeconds(tagTime);
			_isTagged = false;
		}
		slowFx.StopEffect();
	}
}
