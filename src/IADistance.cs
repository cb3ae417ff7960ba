/*
 * Ranged enemy behaviour as a five-state machine that Update advances every frame through
 * UpdateStatus. UpdateState takes a string, switches state, sets the agent speed and tells the
 * sibling EnemyDist via UpdateStatus. Idle follows the waypoint loop, or walks back to the spawn
 * point, and checks for aggro. Attack chases the player, stops within firing distance, aims and
 * keeps line of sight, and moves to cover when the player is too close or on another level.
 * CallBackUp pulls nearby enemies into the fight and briefly widens this enemy's detection range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IADistance : MonoBehaviour
{
	/// <summary>
	/// Sibling component that is notified on most state changes and on waypoint arrivals and
	/// departures.
	/// </summary>
	private EnemyDist _scriptDist;

	private IADistance.State _currentState;

	private Transform _target;

	private bool _onTarget;

	public GameObject[] covers;

	public Waypoint[] waypoints;

	private int _currentWaypoint;

	/// <summary>
	/// Accumulates otherDeltaTime while paused at a waypoint and is reset to 0 on leaving it.
	/// </summary>
	private float _waypointWait;

	private NavMeshAgent _navhMesh;

	/// <summary>
	/// Distance at which the current waypoint counts as reached.
	/// </summary>
	private float _distanceUntilWaypoint = 1f;

	/// <summary>
	/// True while paused at a waypoint or parked at the spawn point; GetStatus exposes it.
	/// </summary>
	private bool _isWaiting;

	private bool _isAttacking;

	/// <summary>
	/// Blocks a second CallBackUp while one is running; it clears 13 seconds after that call
	/// starts.
	/// </summary>
	private bool _isCallingBackUp;

	public float fieldOView = 90f;

	public float distanceOfView = 30f;

	public float safeZone = 10f;

	public float aggroDistance = 7f;

	/// <summary>
	/// Scales aggroDistance in the sight check and distanceOfView in CheckIfTargetInRange; it
	/// starts at 1.7, is 10 for three seconds during a backup call, then stays at 1.3.
	/// </summary>
	private float _multiplicatorAggro = 1.7f;

	public float callArea = 10f;

	public LayerMask layers;

	public float idleWalkSpeed = 3f;

	public float attackRunSpeed = 5f;

	public float slowRunSpeed = 2f;

	public float fireRate = 1.3f;

	/// <summary>
	/// Speed already scaled by otherTimeScale, which Update pushes into the agent on every unpaused
	/// frame.
	/// </summary>
	private float _currentSpeed;

	public float distToThePlayer = 20f;

	public GameObject shooter;

	public float lifePercUntilCover = 20f;

	public GameObject enemyShot;

	public float shotSpeed = 50f;

	/// <summary>
	/// Spawn position, used as the return point when no waypoints are set.
	/// </summary>
	private Vector3 _posOrig;

	private Transform _currentTransform;

	private Transform _currentWaypointTransform;

	/// <summary>
	/// Needs an object tagged "Player", plus a NavMeshAgent and an EnemyDist on this object; the
	/// first waypoint is cached only when the array is not empty.
	/// </summary>
	private void Start()
	{
		this._currentState = IADistance.State.Idle;
		this._navhMesh = base.GetComponent<NavMeshAgent>();
		this._target = GameObject.FindGameObjectWithTag("Player").transform;
		this._scriptDist = base.GetComponent<EnemyDist>();
		this.UpdateSpeed(this.idleWalkSpeed);
		this._currentTransform = base.transform;
		this._posOrig = this._currentTransform.position;
		if (this.waypoints.Length != 0)
		{
			this._currentWaypointTransform = this.waypoints[this._currentWaypoint].waypoint.transform;
		}
	}

	private void Update()
	{
		// State logic runs before the pause check, so the AI keeps deciding while paused and only
		// the agent is halted.
		this.UpdateStatus();
		if (TimeManager.instance.gamePaused)
		{
			this._navhMesh.speed = 0f;
			this._navhMesh.Stop();
		}
		else
		{
			// Overrides the unscaled speed that UpdateSpeed writes directly, so time scaling takes
			// effect from the next unpaused frame.
			this._navhMesh.speed = this._currentSpeed;
		}
	}

	private void UpdateStatus()
	{
		// Fight and Attacking share OnAttack; Stun only halts the agent and stays until
		// UpdateState is called again.
		switch (this._currentState)
		{
		case IADistance.State.Idle:
			this.OnIdle();
			break;
		case IADistance.State.Fight:
		case IADistance.State.Attacking:
			FightMusicPlayer.instance.SetStatusFight(true);
			this.OnAttack();
			break;
		case IADistance.State.Stun:
			FightMusicPlayer.instance.SetStatusFight(true);
			this._navhMesh.Stop();
			break;
		case IADistance.State.Cover:
			FightMusicPlayer.instance.SetStatusFight(true);
			this.GoToCover();
			break;
		}
	}

	/// <summary>
	/// Unrecognised strings change nothing; "stun" is the one case that does not notify EnemyDist,
	/// and "onCover" keeps the current speed.
	/// </summary>
	public void UpdateState(string state)
	{
		switch (state)
		{
		case "idle":
			this._currentState = IADistance.State.Idle;
			this.UpdateSpeed(this.idleWalkSpeed);
			if (this.waypoints.Length != 0)
			{
				this._navhMesh.destination = this._currentWaypointTransform.position;
			}
			this._scriptDist.UpdateStatus();
			break;
		case "attack":
		case "attacking":
			this.UpdateSpeed(this.attackRunSpeed);
			this._currentState = IADistance.State.Attacking;
			if (!this._isCallingBackUp)
			{
				// Skipped while a backup call is still within its 13-second window.
				base.StartCoroutine("CallBackUp");
			}
			this._scriptDist.UpdateStatus();
			break;
		case "onCover":
			this._currentState = IADistance.State.Cover;
			this._scriptDist.UpdateStatus();
			break;
		case "stun":
			this._currentState = IADistance.State.Stun;
			this.UpdateSpeed(this.idleWalkSpeed);
			this._isAttacking = false;
			break;
		}
	}

	public void UpdateSpeed(float speed)
	{
		this._navhMesh.speed = speed;
		// Example: a speed of 5 with otherTimeScale 0.5 sets the agent to 5 now and to 2.5 from
		// the next unpaused Update.
		this._currentSpeed = speed * TimeManager.instance.otherTimeScale;
	}

	public float GetCurrentSpeed()
	{
		return this._currentSpeed;
	}

	/// <summary>
	/// Patrols when waypoints exist; otherwise walks back if more than 0.3 units from spawn, or
	/// parks there. The aggro check runs after every branch.
	/// </summary>
	private void OnIdle()
	{
		if (this.waypoints.Length != 0)
		{
			this.FollowThePath();
		}
		else if (this._currentTransform.position != this._posOrig && Vector3.Distance(this._posOrig, this._currentTransform.position) > 0.3f)
		{
			this.GoToOrigPos();
		}
		else
		{
			// On the first parked frame, re-enters UpdateState("idle") to notify EnemyDist; the
			// flag stops this from repeating every frame.
			if (!this._isWaiting)
			{
				this._isWaiting = true;
				this.UpdateState("idle");
				// Set after UpdateState, which had just restored the walking speed.
				this._navhMesh.speed = 0f;
			}
			this._navhMesh.Stop();
			// Snaps exactly onto spawn, removing any drift of up to 0.3 units.
			this._currentTransform.position = this._posOrig;
		}
		this.CheckIfPlayerInRange();
	}

	private void FollowThePath()
	{
		// Keeps patrol speed from exceeding the idle walk speed, for example after an attack run.
		if (this._navhMesh.speed > this.idleWalkSpeed)
		{
			this._navhMesh.speed = this.idleWalkSpeed;
		}
		// Reaching the waypoint sets the waiting flag, which sends later frames to the else branch
		// until waitTimer has elapsed.
		if (this.waypoints.Length != 0 && !this._isWaiting)
		{
			if (Vector3.Distance(this._currentTransform.position, this._currentWaypointTransform.position) > this._distanceUntilWaypoint)
			{
				this._navhMesh.destination = this._currentWaypointTransform.position;
			}
			else
			{
				this._isWaiting = true;
				this._scriptDist.UpdateStatus();
			}
		}
		else
		{
			this.WaitUntilNextWaypoint();
		}
	}

	private void GoToOrigPos()
	{
		this._navhMesh.destination = this._posOrig;
	}

	private void WaitUntilNextWaypoint()
	{
		this._waypointWait += TimeManager.instance.otherDeltaTime;
		Quaternion lookRotation = this._currentWaypointTransform.rotation;
		// Turns toward the waypoint's own rotation by a factor of 4 × otherDeltaTime each frame.
		base.transform.rotation = Quaternion.Lerp(base.transform.rotation, lookRotation, 4f * TimeManager.instance.otherDeltaTime);
		if (this._waypointWait > this.waypoints[this._currentWaypoint].waitTimer)
		{
			this._isWaiting = false;
			this._scriptDist.UpdateStatus();
			this._waypointWait = 0f;
			int nextWaypoint;
			// Wraps around: with three waypoints, index 2 moves on to 0.
			if (this._currentWaypoint < this.waypoints.Length - 1)
			{
				nextWaypoint = this._currentWaypoint + 1;
			}
			else
			{
				nextWaypoint = 0;
			}
			this._currentWaypoint = nextWaypoint;
			this._currentWaypointTransform = this.waypoints[this._currentWaypoint].waypoint.transform;
		}
	}

	public bool GetStatus()
	{
		return this._isWaiting;
	}

	/// <summary>
	/// Cover and Stun map to an empty string.
	/// </summary>
	public string GetState()
	{
		string result = string.Empty;
		switch (this._currentState)
		{
		case IADistance.State.Idle:
			result = "idle";
			break;
		case IADistance.State.Fight:
			result = "attack";
			break;
		case IADistance.State.Attacking:
			result = "attacking";
			break;
		}
		return result;
	}

	private void CheckIfPlayerInRange()
	{
		// Vector3.Angle gives 0 to 180 degrees, so fieldOView is halved: with 90, the player must
		// be within 45 degrees of forward.
		Vector3 targetDir = this._target.position - base.transform.position;
		Vector3 forward = base.transform.forward;
		float angle = Vector3.Angle(targetDir, forward);
		// Aggro triggers in three ways: inside the view cone and within distanceOfView, within
		// aggroDistance times the multiplier with a clear line past the obstacle layers, or within
		// aggroDistance regardless of sight.
		if ((angle < this.fieldOView / 2f && Vector3.Distance(this._currentTransform.position, this._target.position) < this.distanceOfView) || (Vector3.Distance(this._currentTransform.position, this._target.position) < this.aggroDistance * this._multiplicatorAggro && !Physics.Linecast(this._currentTransform.position, this._target.position, this.layers)) || Vector3.Distance(this._currentTransform.position, this._target.position) < this.aggroDistance)
		{
			// Clears any waypoint or parking wait so the chase can move the agent.
			this._isWaiting = false;
			this.UpdateState("attack");
			this._navhMesh.destination = this._target.position;
		}
	}

	/// <summary>
	/// True only when the player is within distanceOfView × multiplier (30 × 1.7 = 51 by default)
	/// and the unmasked linecast hits a collider.
	/// </summary>
	private bool CheckIfTargetInRange()
	{
		return Vector3.Distance(this._currentTransform.position, this._target.position) <= this.distanceOfView * this._multiplicatorAggro && Physics.Linecast(this._currentTransform.position, this._target.position);
	}

	private void FollowPlayer()
	{
		// A height gap of more than 5 units means the player is not chased on this level, so the
		// enemy takes cover instead.
		if (Mathf.Abs(this._currentTransform.position.y - this._target.position.y) > 5f)
		{
			base.StartCoroutine("ActivateCover");
		}
		else
		{
			this._navhMesh.destination = this._target.position;
		}
	}

	/// <summary>
	/// Holds the Cover state for five seconds, then returns to idle.
	/// </summary>
	private IEnumerator ActivateCover()
	{
		this.UpdateState("onCover");
		yield return new WaitForSeconds(5f);
		this.UpdateState("idle");
		yield break;
	}

	private void OnAttack()
	{
		if (Mathf.Abs(this._currentTransform.position.y - this._target.position.y) > 5f)
		{
			base.StartCoroutine("ActivateCover");
		}
		else
		{
			// Falling out of range switches to idle, but the rest of this frame's attack logic
			// still runs.
			if (!this.CheckIfTargetInRange())
			{
				this.UpdateState("idle");
			}
			// Before firing distance is reached, keep chasing; after that, AttackTarget handles
			// aiming and line of sight.
			if (!this._isAttacking)
			{
				this.FollowPlayer();
				this.CheckIfCanAttackTarget();
			}
			else
			{
				this.AttackTarget();
			}
			// Runs after either path, so a close player triggers a move to cover even while
			// attacking.
			this.CheckDistSafeZone();
		}
	}

	public NavMeshAgent GetNavhMesh()
	{
		return this._navhMesh;
	}

	/// <summary>
	/// Re-engages after a stun if the player is within distToThePlayer, and returns whether it did.
	/// </summary>
	public bool CheckIfPlayerNearAfterStun()
	{
		if (Vector3.Distance(this._currentTransform.position, this._target.position) < this.distToThePlayer)
		{
			this._currentTransform.LookAt(this._target);
			this.UpdateState("attack");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Alerts every object tagged "Enemy" within callArea, except this one, then runs the
	/// multiplier and flag timeline.
	/// </summary>
	public IEnumerator CallBackUp()
	{
		this._isCallingBackUp = true;
		this._multiplicatorAggro = 10f;
		GameObject[] enemies = (from go in GameObject.FindGameObjectsWithTag("Enemy")
		where Vector3.Distance(this._currentTransform.position, go.transform.position) < this.callArea
		where go != this.gameObject
		select go).ToArray<GameObject>();
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject go = enemies[i];
			// Ranged peers are alerted unless their EnemyDist is stunned; peers with IACac are
			// checked against Cac and are also turned to face the player.
			if (go.GetComponent<IADistance>() != null && !go.GetComponent<EnemyDist>()._isStunned)
			{
				go.GetComponent<IADistance>().UpdateState("attack");
				go.GetComponent<IADistance>().GetNavhMesh().destination = this._target.position;
			}
			if (go.GetComponent<IACac>() != null && !go.GetComponent<Cac>()._isStunned)
			{
				go.GetComponent<IACac>().UpdateState("attack");
				go.GetComponent<IACac>().GetNavhMesh().destination = this._target.position;
				go.transform.LookAt(this._target);
			}
		}
		// Timeline: multiplier 10 for 3 seconds, then 1.3, and the flag is cleared 10 seconds
		// after that.
		yield return new WaitForSeconds(3f);
		this._multiplicatorAggro = 1.3f;
		yield return new WaitForSeconds(10f);
		this._isCallingBackUp = false;
		yield break;
	}

	/// <summary>
	/// Within distToThePlayer (20 by default), stops and switches to firing.
	/// </summary>
	private void CheckIfCanAttackTarget()
	{
		if (Vector3.Distance(this._currentTransform.position, this._target.position) < this.distToThePlayer)
		{
			this._isAttacking = true;
			this.UpdateState("attacking");
			this._navhMesh.Stop();
		}
	}

	private void AttackTarget()
	{
		bool hasLineOfSight = false;
		// Shoots only with a clear line past the obstacle layers; otherwise it chases or gives up.
		if (!Physics.Linecast(this._currentTransform.position, this._target.position, this.layers))
		{
			hasLineOfSight = true;
			this.shooter.transform.LookAt(this._target.position);
			// Mixes raw quaternion components rather than angles: x and z from the body, y and w
			// from the aimed shooter.
			this._currentTransform.rotation = new Quaternion(base.gameObject.transform.rotation.x, this.shooter.transform.rotation.y, base.gameObject.transform.rotation.z, this.shooter.transform.rotation.w);
			this._navhMesh.Stop();
			this._scriptDist.UpdateStatus();
		}
		// Without line of sight, chase while within distanceOfView; beyond it, drop back to idle.
		if (!hasLineOfSight && Vector3.Distance(base.gameObject.transform.position, this._target.position) < this.distanceOfView)
		{
			this._navhMesh.destination = this._target.position;
		}
		else if (!hasLineOfSight)
		{
			this._isAttacking = false;
			this.UpdateState("idle");
			this._scriptDist.UpdateStatus();
		}
	}

	private void GoToCover()
	{
		GameObject coverToReach = null;
		for (int i = 0; i < this.covers.Length; i++)
		{
			// Picks the cover farthest from the player. An empty covers array leaves this null,
			// and the destination is then left as it was.
			if (i == 0)
			{
				coverToReach = this.covers[0].gameObject;
			}
			else if (Vector3.Distance(this.covers[i].transform.position, this._target.position) > Vector3.Distance(coverToReach.transform.position, this._target.position))
			{
				coverToReach = this.covers[i].transform.gameObject;
			}
		}
		// Faces the player while moving to cover, using the same component mix as AttackTarget.
		this.shooter.transform.LookAt(this._target.position);
		this._currentTransform.rotation = new Quaternion(base.gameObject.transform.rotation.x, this.shooter.transform.rotation.y, base.gameObject.transform.rotation.z, this.shooter.transform.rotation.w);
		if (coverToReach != null)
		{
			this._navhMesh.destination = coverToReach.transform.position;
		}
	}

	private void CheckDistSafeZone()
	{
		// A player closer than safeZone sends the enemy to cover while it stays in its attack
		// state.
		if (Vector3.Distance(this._currentTransform.position, this._target.position) < this.safeZone)
		{
			this.GoToCover();
		}
	}

	/// <summary>
	/// Forces engagement from outside: faces the player, heads toward them and enters the attack
	/// state.
	/// </summary>
	public void OnTarget()
	{
		this._currentTransform.LookAt(this._target);
		this._navhMesh.destination = this._target.position;
		this.UpdateState("attack");
	}

	/// <summary>
	/// Positions and configures the prefab asset itself before instantiating it, so the clone
	/// inherits those settings. The shooter reference is set on the clone.
	/// </summary>
	public void InstantiateBullet()
	{
		this.enemyShot.transform.position = this.shooter.transform.position;
		this.enemyShot.transform.rotation = new Quaternion(this.shooter.transform.rotation.x, this.shooter.transform.rotation.y, this.shooter.transform.rotation.z, this.shooter.transform.rotation.w);
		this.enemyShot.GetComponent<MoveThis>().translationSpeedZ = this.shotSpeed;
		GameObject bullet = UnityEngine.Object.Instantiate(this.enemyShot) as GameObject;
		bullet.GetComponent<enemyBulletScript>().shooter = base.gameObject;
	}

	/// <summary>
	/// GetState turns Idle, Fight and Attacking into strings; Cover and Stun give an empty one.
	/// </summary>
	private enum State
	{
		Idle,
		Fight,
		Attacking,
		Cover,
		Stun
	}
}
