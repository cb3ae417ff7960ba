/*
 * Runs a ranged enemy with an integer state: 0 patrols a path, 1 runs to the player, 2 shoots, 3
 * searches the last place the player was seen, 4 shoots from cover. Update first adjusts agent
 * speed for bullet time and starts the berserk or slow coroutines from their flags. It then runs
 * either the current state's handler or the stun countdown. After that it forces cover when health
 * is low or the player is close, pushes nearby EnemyIA enemies into the chase state, and records
 * distanceWithPlayer. Sight tests are raycasts whose first hit must be tagged Player.
 */
using System.Collections;
using UnityEngine;

public class IaDIST : MonoBehaviour {

	public float stunDuration =5f;
	public int state;
	public float distanceMaxTodestination = 1f;
	public float fieldOfVision = 90f;
	public float distanceVision = 25f;
    public float distanceAggro = 7f;
    /// <summary>
    /// Sets the shooting bands in AttackThePlayer: beyond it the enemy chases, below half of it
    /// Riffle fires, and between the two Snipe fires.
    /// </summary>
    public float distancePlayer = 3f;
	public float runSpeed = 12f;
	public float distanceWithPlayer;
	/// <summary>
	/// Seconds between Riffle shots; Snipe waits twice as long.
	/// </summary>
	public float fireRate = 0.25f;
	public float shotSpeed = 50f;
	public bool isStunned;
	public float currentStunTime;
	public GameObject StunTXT;
	public bool isBerserk = false;
	public float berserkTime = 0;
    public float berserkCoefSpeed;
	public bool isSlowed = false;
	public float slowTime = 0;
    public float slowCoefSpeed;
	public PKFxFX slowFx;

	public  Transform[] walkPath;
	/// <summary>
	/// Read at the same index as walkPath, so it needs at least as many entries.
	/// </summary>
	public  float[] stayTime;
	public  float waitingTime;
	public  int currentDestination;

	public  GameObject player;
	public  GameObject shooter;
	public  GameObject enemyShot;

	/// <summary>
	/// A single timer shared by both shot types.
	/// </summary>
	public  float timer;
	public  float closeDistanceWithPlayer = 10;
	public float closeDistanceWithPlayerWhenCovered = 10;

	/// <summary>
	/// Zero means no position has been recorded; BeStunned and GoToLastPlayerLocation both rely on
	/// this.
	/// </summary>
	public  Vector3 lastPlayerPosition = Vector3.zero;
	public  float searchDurationTime = 4f;
	public float currentSearchTime;

	public float callArea = 5f;
	public GameObject coverToReach;
	public GameObject covers;
	/// <summary>
	/// Percent of maxHealth below which cover is forced: 20% of 100 gives 20 health.
	/// </summary>
	public float lifeCoverPercent = 20;
	/// <summary>
	/// Speed the agent goes back to after bullet time, berserk or a slow.
	/// </summary>
	private float refSpeed;
	private NavMeshAgent navAgent;
	private bool speedHasChanged;

    /// <summary>
    /// Scales only on the first call after bullet time begins and then returns its input as is, so
    /// the speed is not reduced again each frame; 12 with otherTimeScale 0.2 gives 2.4.
    /// </summary>
    float ApplyBulletTimeSpeed(float speed)
	{
			if (!speedHasChanged)
			{
				refSpeed = speed;
				speed *= TimeManager.instance.otherTimeScale;
				speedHasChanged = true;
			}

		return speed;
	}
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		navAgent = GetComponent<NavMeshAgent>();
		refSpeed = navAgent.speed;
	}
	IEnumerator BerserkMode(float duration)
	{
		Debug.Log("Start Berserk");
		// Berserk multiplies the current speed, and when it ends the speed goes back to refSpeed
		// rather than being divided.
		navAgent.speed = navAgent.speed * berserkCoefSpeed;
		fireRate = 0.5f;
		yield return new WaitForSeconds(duration);
		Debug.Log("Stop Berserk");
		fireRate = 0.9f;
		navAgent.speed = refSpeed;
		isBerserk = false;
	}
	IEnumerator SlowedByDash(float duration)
	{
		Debug.Log("Début slow par dash");
		// The slow divides speed by slowCoefSpeed, so a coefficient of 2 halves it until refSpeed
		// is restored.
		navAgent.speed = navAgent.speed / slowCoefSpeed;
		yield return new WaitForSeconds(duration);
		Debug.Log("Fin slow par dash");
		navAgent.speed = refSpeed;
		slowFx.StopEffect();
		isSlowed = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (TimeManager.instance.inBulletTime)
		{
			navAgent.speed = ApplyBulletTimeSpeed(navAgent.speed);
		}
		else if (speedHasChanged)
		{
			navAgent.speed = refSpeed;
			speedHasChanged = false;
		}
		

		// Each flag is cleared as its coroutine starts, so one coroutine runs per setting.
		if (isBerserk) {
			isBerserk = false;
			StartCoroutine("BerserkMode",berserkTime);

		}
		if (isSlowed) {
			isSlowed = false;
			StartCoroutine("SlowedByDash",slowTime);
			slowFx.StartEffect();
		}
		// STATE MACHINE
		if(!isStunned)
		{
			if(state == 0)
			{
				KeepWalking();
			}
			else if(state == 1)
			{
				GoToThePlayer();
			}
			else if(state == 2)
			{
				AttackThePlayer(false);
			}
			else if(state == 3)
			{
				GoToLastPlayerLocation();
			}
			else if(state == 4)
			{
				// A new cover group is picked when none is set or the current one is not tagged
				// "Cover".
				if(coverToReach == null || coverToReach.tag != "Cover")
				{
					GetCover();
				}

				TakeCover();
			}
		}
		else
		{
			BeStunned();
		}
		
		// This check runs after the handler on every frame, so low health or a close player puts
		// state back to 4 whatever the handler just set.
		if(gameObject.GetComponent<LifeBar>().health <= gameObject.GetComponent<LifeBar>().maxHealth * lifeCoverPercent / 100 ||  Vector3.Distance (gameObject.transform.position, player.transform.position) < closeDistanceWithPlayer)
		{
			state = 4;
		}

		if (state != 0)
		{
			// While not patrolling, enemies within callArea that have an EnemyIA are set to chase.
			for(int i = 0 ; i < GameObject.FindGameObjectsWithTag("Enemy").Length ; i++) // COD'S CALL
			{
				if(Vector3.Distance (transform.position, GameObject.FindGameObjectsWithTag("Enemy")[i].transform.position) < callArea && GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<EnemyIA>() != null)
				{
					GameObject.FindGameObjectsWithTag("Enemy")[i].GetComponent<EnemyIA>().state = 1;
				}
			}
		}

		// Updated every frame, after the state logic.
		distanceWithPlayer = Vector3.Distance (gameObject.transform.position, player.transform.position);
	}

	void KeepWalking()
	{
		if (walkPath.Length != 0)
		{
			if(Vector3.Distance (gameObject.transform.position, walkPath[currentDestination].position) > distanceMaxTodestination)
			{
				// The enemy walks until it is within distanceMaxTodestination, then waits for that
				// point's stayTime and moves on to the next point, wrapping to 0.
				GetComponent<NavMeshAgent>().destination = walkPath[currentDestination].position;
			}
			else
			{
				waitingTime += Time.deltaTime;
				if(waitingTime >  stayTime[currentDestination])
				{
					waitingTime = 0;
					if(currentDestination + 1 < walkPath.Length)
					{
						currentDestination++;
					}
					else
					{
						currentDestination = 0;
					}
				}
			}
		}

		CheckIfPlayerSpotted();
	}

	void CheckIfPlayerSpotted()
	{
		Vector3 targetDir = player.transform.position - transform.position;
		Vector3 forward = transform.forward;
		float angle = Vector3.Angle(targetDir, forward);

		// The player is a candidate if inside half the vision cone (45° at 90) within
		// distanceVision, or anywhere within distanceAggro.
		if ((angle < fieldOfVision * 0.5f && Vector3.Distance (gameObject.transform.position, player.transform.position) < distanceVision)
				|| (Vector3.Distance (gameObject.transform.position, player.transform.position) < distanceAggro))
		{
			RaycastHit hit;
			// The ray reaches 100 units, and only a first hit tagged Player counts as a sighting.
			if(Physics.Raycast( transform.position, player.transform.position-transform.position, out hit, 100 ))
			{
				if(hit.transform.gameObject.tag == "Player")
				{
				state = 1;
				GetComponent<NavMeshAgent>().destination = player.transform.position;
				// Spotting the player switches to runSpeed and heads straight for them.
				GetComponent<NavMeshAgent>().speed = runSpeed;
				}
			}
		}
	}

	public void GoToThePlayer()
	{
		GetComponent<NavMeshAgent>().destination = player.transform.position;
        if (Vector3.Distance(gameObject.transform.position, player.transform.position) < distancePlayer)
		{
			state = 2;
		}
	}

	void AttackThePlayer(bool isCovering)
	{
		RaycastHit hit;
		if(Physics.Raycast( transform.position, player.transform.position-transform.position, out hit, 100 ))
		{
			if(hit.transform.gameObject.tag == "Player")
			{
				lastPlayerPosition = player.transform.position;
				
				shooter.transform.LookAt(player.transform.position);
				// The body takes the y and w rotation components from the aimed shooter and keeps
				// its own x and z.
				gameObject.transform.rotation = new Quaternion(gameObject.transform.rotation.x,shooter.transform.rotation.y,gameObject.transform.rotation.z,shooter.transform.rotation.w);
				
				// With distancePlayer 3: beyond 3 the enemy chases, below 1.5 it fires Riffle, and
				// from 1.5 to 3 it fires Snipe; in cover, beyond 3 it does nothing.
				if(Vector3.Distance (gameObject.transform.position, player.transform.position) > distancePlayer && !isCovering)
				{
					GetComponent<NavMeshAgent>().destination = player.transform.position;
				}
				else if(Vector3.Distance (gameObject.transform.position, player.transform.position) < distancePlayer/2)
				{
					if(!isCovering){GetComponent<NavMeshAgent>().Stop();}
					Attack("Riffle");
				}
                else if (Vector3.Distance(gameObject.transform.position, player.transform.position) < distancePlayer)
				{
					if(!isCovering){GetComponent<NavMeshAgent>().Stop();}
					Attack("Snipe");
				}
			}
			else
			{
				// Losing sight starts the search, unless the enemy is in cover.
				if(state != 4)
				{
					state = 3;
				}

			}
		}
	}

	void Attack(string attackType)
	{
		timer += Time.deltaTime;

		if(attackType == "Snipe")
		{
			if(timer > fireRate*2)
			{
				// The enemyShot object itself is placed at the muzzle and then cloned, so the
				// clone spawns there; only Snipe writes shotSpeed, and that value stays on
				// enemyShot for later clones.
				enemyShot.transform.position = shooter.transform.position;
				enemyShot.transform.rotation = new Quaternion(shooter.transform.rotation.x,shooter.transform.rotation.y,shooter.transform.rotation.z,shooter.transform.rotation.w);
				enemyShot.GetComponent<MoveThis>().translationSpeedZ = shotSpeed;
				GameObject bullet = Instantiate(enemyShot) as GameObject;
				bullet.GetComponent<enemyBulletScript>().shooter = gameObject;

				timer = 0;
			}
		}
		else if(attackType == "Riffle")
		{
			if(timer > fireRate)
			{
				enemyShot.transform.position = shooter.transform.position;
				enemyShot.transform.rotation = new Quaternion(shooter.transform.rotation.x,shooter.transform.rotation.y,shooter.transform.rotation.z,shooter.transform.rotation.w);
				GameObject bullet = Instantiate(enemyShot) as GameObject;
				bullet.GetComponent<enemyBulletScript>().shooter = gameObject;

				timer = 0;
			}
		}

	}

	// IS STUNNED
	void BeStunned()
	{
		// A zero vector marks "no last position yet", so the position is stored only on the first
		// stunned frame; the agent is halted on every stunned frame.
		if(lastPlayerPosition == Vector3.zero)
		{
			lastPlayerPosition = player.transform.position;
		}
		GetComponent<NavMeshAgent>().Stop();

		currentStunTime += Time.deltaTime;
		StunTXT.SetActive(true);
		// After stunDuration (5 seconds by default) the enemy goes on to search, not back to
		// patrol.
		if(currentStunTime > stunDuration)
		{
			isStunned = false;
			currentStunTime = 0;
			state = 3;
			StunTXT.SetActive(false);
		}
	}

	void GoToLastPlayerLocation()
	{
		currentSearchTime += Time.deltaTime;

		// The search lasts searchDurationTime (4 seconds); seeing the player again goes straight
		// to shooting.
		if(currentSearchTime < searchDurationTime)
		{


			RaycastHit hit;
			if(Physics.Raycast( transform.position, player.transform.position-transform.position, out hit, 100 ))
			{
				if(hit.transform.gameObject.tag != "Player" )
				{
					GetComponent<NavMeshAgent>().destination = lastPlayerPosition;
				}
				else
				{
					state = 2;
				}
			}

		}
		else
		{
			state = 0;
			// lastPlayerPosition goes back to zero so the next stun records a fresh position.
			lastPlayerPosition = Vector3.zero;
			currentSearchTime = 0;
		}
	}

	void GetCover()
	{
		// The integer Random.Range excludes its maximum, so any child can be chosen; covers needs
		// at least one child.
		coverToReach = covers.transform.GetChild(Random.Range(0, covers.transform.childCount)).gameObject;
	}

	void TakeCover()
	{
		GameObject destination = null;
		// The child of the chosen cover that is farthest from the player is picked; coverToReach
		// needs at least one child.
		for (int i = 0 ; i < coverToReach.transform.childCount ; i++)
		{
			if (i == 0)
			{
				destination = coverToReach.transform.GetChild(0).gameObject;
			}
			else
			{
				if (Vector3.Distance(coverToReach.transform.GetChild(i).position, player.transform.position) > Vector3.Distance(destination.transform.position, player.transform.position))
				{
					destination = coverToReach.transform.GetChild(i).gameObject;
				}
			}
		}

		GetComponent<NavMeshAgent>().destination = destination.transform.position;

		// isCovering true keeps the agent from being stopped or sent toward the player while it
		// holds cover.
		AttackThePlayer(true);
	}
}
