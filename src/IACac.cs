/*
 * Drives a melee enemy's navigation agent through five states: idle patrol or return to its start
 * point, chasing, swinging a sword, going to cover, and being stunned. Each frame, Update runs the
 * handler for the current state and then either holds the agent for the pause or applies the
 * stored speed. State changes go through UpdateState, which sets speed and destination and
 * notifies the Cac component on the same object. Other scripts come in through OnTarget,
 * UpdateState and CheckIfPlayerNearAfterStun. Aggro spreads through CallBackUp, which puts nearby
 * enemies into attack, and each melee ally that is reached may start a call of its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IACac : MonoBehaviour
{
    private enum State {Idle, Fight, Attacking, Cover, Stun}
    private Cac _scriptCac;
    private State _currentState;
	private Transform _target;
	private bool _onTarget;
	public GameObject[] covers;
	public Waypoint[] waypoints;
	private int _currentWaypoint;
	private float _waypointWait;
	private NavMeshAgent _navhMesh;
	/// <summary>
	/// True while the enemy stands at a waypoint, or once the idle setup without waypoints has run;
	/// it routes FollowThePath to WaitUntilNextWaypoint and is exposed through GetStatus.
	/// </summary>
	private bool _isWaiting;
	private bool _isAttacking;
	/// <summary>
	/// Set from the start of a call until 13 seconds later (3 plus 10), and blocks any new call in
	/// that time.
	/// </summary>
	private bool _isCallingBackUp;
	/// <summary>
	/// Speed that Update gives back to the agent on every unpaused frame; only UpdateSpeed sets it.
	/// </summary>
	private float _currentSpeed;

    [Header("ATTACK")]
    public GameObject sword;
    public AnimationClip horizontalAttack;
    public AnimationClip verticalAttack;
    public LayerMask layers;

    [Header("RANGE")]
    private float _distanceUntilWaypoint = 1.0f;
	public float fieldOView = 90f;										// WHAT DOES THE AI SEE IN FRONT OF HIM
	public float distanceOfView = 20f;									// FIELD OF VIEW
	public float aggroDistance = 7f;									// ATUTAMIC AGGRO WITH CLOSE PLAYER
	/// <summary>
	/// Multiplies distanceOfView to give the chase leash in CheckIfTargetInRange: with the
	/// defaults, 20 * 1.7 = 34 units.
	/// </summary>
	private float _multiplicatorAggro = 1.7f;							// HOW CLOSE WILL HE APPROCH
	public float distanceToAttack = 4f;									// ATTACK DISTANCE
	/// <summary>
	/// Swings start below 1.3 units and stop only beyond 1.5 (this value plus 0.2 in AttackTarget),
	/// so the two tests do not meet.
	/// </summary>
	private float _distanceUntilAttack = 1.3f;							// STOP DISTANCE

	[Header("ACTIONS")]
	public float callArea = 10f;										// AREA OF CALL_BACK_UP
	/// <summary>
	/// Spawn position, used as home by an enemy that has no waypoints.
	/// </summary>
	private Vector3 _posOrig;

    [Header("SPEED")]
    public float idleWalkSpeed = 2f;
    public float attackRunSpeed = 6.3f;
    public float slowRunSpeed = 3f;

    [Header("TRAPS")]
    private Transform _currentTransform;
    private Transform _currentWaypointTransform;
    /// <summary>
    /// Captured when the stun begins and put back on every stunned frame, so the enemy cannot turn
    /// while stunned.
    /// </summary>
    private Quaternion _currentStunRotation;

    public void Start ()
	{
		_currentState = State.Idle;
		_navhMesh = GetComponent<NavMeshAgent>();
        // Start needs an object tagged Player in the scene.
        _target = GameObject.FindGameObjectWithTag("Player").transform;
        _scriptCac = GetComponent<Cac>();

		UpdateSpeed(idleWalkSpeed);

        _currentTransform = this.transform;
		_posOrig = _currentTransform.position;

        // Without waypoints this transform stays null; every path that reads it is behind a
        // waypoints length check.
        if (waypoints.Length != 0)
        {
            _currentWaypointTransform = waypoints[_currentWaypoint].waypoint.transform;
        }
	}

    void Update()
    {
        // The state machine runs before the pause check, so handlers still run while paused; the
        // agent is then held with zero speed and Stop.
        UpdateStatus(); //  STATE MACHINE

		if (TimeManager.instance.gamePaused)
		{
			_navhMesh.speed = 0;
			_navhMesh.Stop();
		}
		else
		{
            // Any speed written straight to the agent during UpdateStatus is replaced here, so a
            // lasting speed change has to go through UpdateSpeed.
            _navhMesh.speed = _currentSpeed;
		}
    }

    void UpdateStatus()
    {
        switch (_currentState)
        {
            case State.Idle: { OnIdle() ; break; }
            // Fight and Attacking share OnAttack, which branches on _isAttacking; every state
            // except Idle keeps the fight music on.
            case State.Fight: { FightMusicPlayer.instance.SetStatusFight(true) ; OnAttack() ; break; }
            case State.Attacking : { FightMusicPlayer.instance.SetStatusFight(true) ; OnAttack() ; break; }
            // The stun holds the stored rotation and stops the agent each frame; the state ends
            // only when something calls UpdateState, for example CheckIfPlayerNearAfterStun.
            case State.Stun: { FightMusicPlayer.instance.SetStatusFight(true) ; _currentTransform.rotation = _currentStunRotation ; _navhMesh.Stop() ; break; }
            case State.Cover: { FightMusicPlayer.instance.SetStatusFight(true) ; GoToCover() ; break; }
        }
    }

    public void UpdateState(string state)
	{
        // Only these lowercase names are matched; any other string leaves the state unchanged.
        switch (state)
        {
            case "idle": 
                {
                    _currentState = State.Idle ;
                    UpdateSpeed(idleWalkSpeed) ;
                    // Patrol resumes toward the waypoint the enemy was heading to before the
                    // fight.
                    if(waypoints.Length!=0){_navhMesh.destination = _currentWaypointTransform.position;}
                    _scriptCac.UpdateStatus();
                    break;
                }

            case "attack": 
                {
                    _currentState = State.Fight ;
					UpdateSpeed(attackRunSpeed);
					_scriptCac.UpdateStatus();
					// A call starts only if none is running, so the enemy calls at most once every
					// 13 seconds.
					if(!_isCallingBackUp) {StartCoroutine("CallBackUp");}
                    break;
                }

            case "attacking": { _currentState = State.Attacking ; _scriptCac.UpdateStatus(); break; }

            case "onCover": { _currentState = State.Cover ; _scriptCac.UpdateStatus(); break; }

            // Clearing _isAttacking means that once the stun ends the enemy must close in again
            // before it can swing; the stun does not notify Cac.
            case "stun": { _currentState = State.Stun ; UpdateSpeed(idleWalkSpeed) ; _isAttacking = false ; _currentStunRotation = _currentTransform.rotation; break; }
        }
	}

	public void UpdateSpeed(float speed)
	{
			_navhMesh.speed = speed;
			// For the first 10 seconds after the level loads the raw speed is stored; after that
			// it is scaled, so 6.3 with otherTimeScale 0.5 stores 3.15.
			if(Time.timeSinceLevelLoad < 10) {_currentSpeed = speed;}
			else {_currentSpeed = speed*TimeManager.instance.otherTimeScale;}
	}

	public float GetCurrentSpeed()
	{
			return _currentSpeed;
	}
	// IDLE	
	void OnIdle()
	{
		// Idle has three modes: follow waypoints, walk home if more than 0.3 units away, or stand
		// still at home.
		if (waypoints.Length != 0) {FollowThePath();}
		else if (_currentTransform.position != _posOrig && Vector3.Distance(_posOrig, _currentTransform.position) > 0.3f)
		{
			GoToOrigPos();
		}
		else
		{
			// The guard makes UpdateState("idle") and its Cac notification run once, not on every
			// frame spent at home.
			if(!_isWaiting)
			{
				_isWaiting = true;
				UpdateState("idle");
				_navhMesh.speed = 0;
			}
			_navhMesh.Stop();
			// Snapping to _posOrig removes the remaining gap of up to 0.3 units left by the
			// distance test.
			_currentTransform.position = _posOrig;
		}

		// Vision is checked in all three idle modes.
		CheckIfPlayerInRange();
	}

	void FollowThePath()
	{
		if (_navhMesh.speed > idleWalkSpeed) {_navhMesh.speed = idleWalkSpeed;}

		if (waypoints.Length != 0 && !_isWaiting)
		{
			if (Vector3.Distance(_currentTransform.position, _currentWaypointTransform.position) > _distanceUntilWaypoint)
			{
				_navhMesh.destination = _currentWaypointTransform.position;
			}
			else
			{
				// Getting within 1 unit starts the wait and tells Cac, so it can react to the
				// change in GetStatus.
				_isWaiting = true;
				_scriptCac.UpdateStatus();
			}
		}
		else
		{
			WaitUntilNextWaypoint();
		}
	}

	void GoToOrigPos()
	{
		_navhMesh.destination = _posOrig;
	}

	void WaitUntilNextWaypoint()
	{
		_waypointWait += Time.deltaTime;
		Quaternion lookRotation = _currentWaypointTransform.rotation;
		// The turn toward the waypoint's own facing uses TimeManager's otherDeltaTime, while the
		// wait timer above uses Time.deltaTime.
		transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, 4f * TimeManager.instance.otherDeltaTime);

		if (_waypointWait > waypoints[_currentWaypoint].waitTimer)
		{
			_isWaiting = false;
			_scriptCac.UpdateStatus();
			_waypointWait = 0;
			// The index wraps: with 3 waypoints it goes 0, 1, 2, then back to 0.
			_currentWaypoint = _currentWaypoint < waypoints.Length-1 ? _currentWaypoint+=1 : 0;
			_currentWaypointTransform = waypoints[_currentWaypoint].waypoint.transform;
		}
	}

	public bool GetStatus()
	{
		return _isWaiting;
	}

	public string GetState()
	{
		string canvasText = string.Empty;

		// Cover and Stun have no case here, so they return an empty string.
		switch (_currentState)
		{
			case State.Idle : { canvasText = "idle" ; break ; }
			case State.Fight : { canvasText = "attack" ; break ; }
			case State.Attacking : { canvasText = "attacking" ; break ; }
		}

		return canvasText;
	}
	 
	// CHECK PLAYER IN RANGE
	void CheckIfPlayerInRange ()
	{
		Vector3 targetDir = _target.position - transform.position;
		Vector3 forward = transform.forward;
		float angle = Vector3.Angle(targetDir, forward);
		// Aggro fires when the player is inside half the view cone (45° at 90) and within
		// distanceOfView, or whenever the player is within aggroDistance, line of sight or not.
		if (angle < fieldOView * 0.5f && Vector3.Distance(gameObject.transform.position, _target.position) < distanceOfView
				||	(Vector3.Distance (gameObject.transform.position, _target.position) < aggroDistance && !Physics.Linecast(_currentTransform.position, _target.position))
				||	(Vector3.Distance (_currentTransform.position, _target.position) < aggroDistance))
		{
			UpdateState("attack");
			_isWaiting = false;
			_navhMesh.destination = _target.position;
		}
	}

	bool CheckIfTargetInRange()
	{
		// Returns true only when the player is within distanceOfView*_multiplicatorAggro and the
		// Linecast reports a hit.
		if(Vector3.Distance (_currentTransform.position, _target.position) > distanceOfView*_multiplicatorAggro || !Physics.Linecast(_currentTransform.position, _target.position))
		{
			return false;
		}

		return true;
	}

	// ATTAQUE
	void FollowPlayer ()
	{
		// If the player is more than 5 units above or below, the enemy stops chasing and goes to
		// cover.
		if(Mathf.Abs(_currentTransform.position.y - _target.position.y) > 5)
		{
			StartCoroutine("ActivateCover");
			return;
		}

		_navhMesh.destination = _target.position;
	}

	IEnumerator ActivateCover()
	{
		UpdateState("onCover");
		// Cover lasts 5 seconds and then returns to idle, which checks vision again.
		yield return new WaitForSeconds(5);
		UpdateState("idle");
	}

	void OnAttack ()
	{
		// When the leash test fails the state becomes idle, but the follow or attack below still
		// runs this frame.
		if (!CheckIfTargetInRange())
		{
			UpdateState("idle");
		}

		if (!_isAttacking)
		{
			FollowPlayer() ;
			CheckIfCanAttackTarget() ;   
		}
		else
		{
            AttackTarget();
		}
	}

	public NavMeshAgent GetNavhMesh()
	{
		return _navhMesh;
	}

	public bool CheckIfPlayerNearAfterStun()
	{
		// After a stun the enemy looks twice as far: 40 units with the default distanceOfView.
		if (Vector3.Distance (_currentTransform.position, _target.position) < distanceOfView*2)
		{
            _currentTransform.LookAt(_target);
            UpdateState("attack");
			return true;
		}
		return false;
	}

	public IEnumerator CallBackUp()
	{
		// The sound plays only on a fresh call, not when the coroutine is started again during
		// one.
		if (!_isCallingBackUp) {_scriptCac.CacSounds.GetComponent<Sfx_EnemyCacSounds>().PlaySfxCall() ;}
		_isCallingBackUp = true;
		// During the first 3 seconds the leash grows to 20 * 10 = 200 units, so a caller rarely
		// drops the chase.
		_multiplicatorAggro = 10f;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy").Where( go => Vector3.Distance(_currentTransform.position, go.transform.position) < callArea && go != gameObject ).ToArray();
		foreach (var go in enemies)
		{
			// Ranged allies are found through IADistance and skipped while their EnemyDist is
			// stunned; melee allies get the same treatment below through Cac.
			if (go.GetComponent<IADistance>() != null && !go.GetComponent<EnemyDist>()._isStunned)
			{
				go.GetComponent<IADistance>().UpdateState ("attack");
				go.GetComponent<IADistance>().GetNavhMesh().destination = _target.position;
                go.transform.LookAt(_target);
            }
			if (go.GetComponent<IACac>() != null && !go.GetComponent<Cac>()._isStunned)
			{
				go.GetComponent<IACac>().UpdateState ("attack");
				go.GetComponent<IACac>().GetNavhMesh().destination = _target.position;
                go.transform.LookAt(_target);
            }
		}
		yield return new WaitForSeconds(3f);
		// After 3 seconds the leash falls to 20 * 1.3 = 26 units, not back to the starting 1.7.
		_multiplicatorAggro = 1.3f;
		yield return new WaitForSeconds(10f);
		_isCallingBackUp = false;
	}

    void CheckIfCanAttackTarget()
    {
        if (Vector3.Distance(_currentTransform.position, _target.position) < _distanceUntilAttack)
        {
            UpdateState("attacking");
            _isAttacking = true;
            _navhMesh.Stop();
            AttackTarget();
        }
    }

	void AttackTarget()
	{
        // A new swing is picked only once the last one has finished; Random.Range(0, 3) gives 0, 1
        // or 2, and only 2 passes 1.5, so the vertical attack comes up one time in three.
        if (!sword.animation.isPlaying)
        {
            if (Random.Range(0, 3) > 1.5f)
            {
                sword.animation.clip = verticalAttack;
            }
            else
            {
                sword.animation.clip = horizontalAttack;
            }
			// The sword's collider is turned on for each new swing.
			sword.collider.enabled = true;
        }
		
        sword.animation.Play();

        _currentTransform.LookAt(_target);

        // Beyond 1.5 units the enemy stops swinging and goes back to chasing in the Fight state.
        if (Vector3.Distance(_currentTransform.position, _target.position) > _distanceUntilAttack + 0.2f)
        {
            _navhMesh.destination = _target.position;
            _isAttacking = false;
            UpdateState("attack");
        }
	}

	/// <summary>
	/// Picks the cover farthest from the player. With an empty covers array the destination is
	/// left as it was.
	/// </summary>
	void GoToCover()
	{
		GameObject coverToReach = null;
		for (int i = 0 ; i < covers.Length ; i++)
		{
			if (i == 0)
			{
				coverToReach = covers[0].gameObject;
			}
			else
			{
				// For example, covers at 8 and 12 units from the player give the one at 12.
				if (Vector3.Distance(covers[i].transform.position, _target.position) > Vector3.Distance(coverToReach.transform.position, _target.position))
				{
					coverToReach = covers[i].transform.gameObject;
				}
			}
		}

		if (coverToReach != null) {_navhMesh.destination = coverToReach.transform.position;}
	}

	/// <summary>
	/// Called by LifeBar.TakeDamage, so an enemy that is hit turns to the player, chases and may
	/// call backup.
	/// </summary>
	public void OnTarget()
	{
		_currentTransform.LookAt(_target);
		_navhMesh.destination = _target.position;
		UpdateState("attack");
	}
}
