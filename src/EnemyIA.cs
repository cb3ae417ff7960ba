/*
 * Runs a patrol, chase, attack and cover state machine for two enemy kinds chosen by enemyType,
 * using an integer state and a NavMeshAgent. Each frame Update toggles the targeting effects, sets
 * speed for bullet time, berserk, slow and tag, then dispatches on state unless the enemy is
 * stunned. Creep uses 0 patrol, 1 chase, 2 melee and 3 move to a CoverCAC point. Caster uses 0
 * patrol, 1 chase, 2 shoot, 3 search the last seen position and 4 take cover. The state methods
 * change the number themselves, so transitions take effect on the next frame. Stun ends in
 * StopStun, which returns to patrol.
 */
using UnityEngine;
using System.Collections;

public class EnemyIA : MonoBehaviour {

    // enum type de stats pour l'ennemi, l'exemple est donné dans l'inspecteur
    public enum EnemyType { Caster, Creep };

    // Script d'animation
    public LaunchAnim animManager;

    // Valeurs de vitesse en tout genre, les vitesses de base sont réglable indépendamment
    [Header("Speeds")]
    public float CasterNormalSpeed;
    /// <summary>
    /// ApplySpeed picks the Run speed only when state is 1, the Normal speed in every other state,
    /// and the Slow speed while slowed.
    /// </summary>
    public float CasterRunSpeed;
    public float CasterSlowSpeed;
    public float CreepNormalSpeed;
    public float CreepRunSpeed;
    public float CreepRunSpeedJump;
    /// <summary>
    /// Start copies the inspector CreepRunSpeed here before Update can replace CreepRunSpeed with
    /// CreepRunSpeedJump.
    /// </summary>
    public float CreepRunSpeedBase;
    public float CreepSlowSpeed;

    [Header(" ")]
    public PKFxFX slowFx;

    private NavMeshAgent myNavMesh;
    private GameObject player;

    // Spécifique au type de l'ennemi
    [Header("Spécifique au Creep")]
    public GameObject sword;
    public AnimationClip horizontalAttack;
    public AnimationClip verticalAttack;
    public GameObject enemyAnimator;
    [Tooltip("Référence à d'où part le projectile")]
    public GameObject shooter;
    [Tooltip("Prefab du projectile")]
    public GameObject enemyShot;

    [Header("Spécifique au Caster")]
    public float fireRate = 1.3f; // cadence de tir du riffler
    /// <summary>
    /// Attack("Snipe") adds frame time to this, and AttackSnipe and AttackRiffle reset it to 0 when
    /// they fire.
    /// </summary>
    private float timer = 0.85f;
    public float shotSpeed = 50;

    /// <summary>
    /// Seconds spent searching in Caster state 3. GoToLastPlayerLocation resets it when the search
    /// gives up.
    /// </summary>
    private float currentSearchTime = 0;

    // Pour la cover
    [Tooltip("Quand la distance avec le joueur est inférieure, l'ennemi cherche une cover")]
    public float closeDistanceWithPlayer = 10;
    // Load all covers present on the level
    public GameObject covers;

    // Variables diverses pour indiquer le numéro d'état dans le tableau, le numéro d'action, ou encore le type d'ennemi actuel
    [Header("States")]
    public int state = 0;
    /// <summary>
    /// isSlowed, isBerserk and isTagged are read each frame in Update, which starts the matching
    /// coroutine. Those coroutines clear isSlowed, isBerserk and isTagged when they finish.
    /// </summary>
    public bool isStunned = false;
    public bool isSlowed = false;
    public bool isBerserk = false;
    public bool isTagged = false;
    public bool isWaiting = false;
    public bool isAttacking = false;
    public bool isJumping = false;
    /// <summary>
    /// Time.deltaTime accumulated by BeStunned and compared with stunDuration.
    /// </summary>
    float currentStunTime = 0;
    [Header("Timers")]
    public float stunDuration = 5;
    public float berserkTime = 5;
    public float slowTime = 3f;
    public float tagTime = 5f;
    /// <summary>
    /// Multiplies whatever the agent speed is when BerserkMode starts.
    /// </summary>
    public float berserkCoefSpeed = 3.5f;


    // Pour les deplacements de patrol
    [Header("Patrol parameters")]
    [Tooltip("WalkPath size must be equal to staytime size")]
    public Transform[] walkPath;
    [Tooltip("WalkPath size must be equal to staytime size")]
    public float[] stayTime;
    /// <summary>
    /// Seconds waited at the current waypoint. It is compared with stayTime at the same index and
    /// reset when the enemy moves on.
    /// </summary>
    public float waitingTime;
    /// <summary>
    /// Index into both walkPath and stayTime. It wraps back to 0 after the last waypoint.
    /// </summary>
    int currentDestination = 0;
    [Header("Infos Variables")]
    public float distanceWithPlayer;
    public GameObject coverToReach;

    // Gestion des distances pour le type d'ennemi joué
    float distanceMaxTodestination = 1f;
    public EnemyType enemyType = EnemyType.Creep;
    [Header("Enemy skills")]
    public float fieldOfVision = 90;
    /// <summary>
    /// The player is spotted inside a cone of half fieldOfVision out to distanceVision, or at any
    /// angle within distanceAggro.
    /// </summary>
    public float distanceVision = 25;
    public float distanceAggro = 7;
    [Tooltip("Distance où s'arreter avant d'attaquer le joueur")]
    public float distancePlayer = 3f;
    [Tooltip("Aire d'appel des alliés quand le player est spotted")]
    public float callArea = 5;
    public float lifeCoverPercent = 20;
    /// <summary>
    /// In Creep states 1 and 2, isJumping is set when the distance lies strictly between
    /// distanceJump - 2 and distanceJump. With 12, that is 10 to 12 units.
    /// </summary>
    public float distanceJump = 12;
    public float searchDurationTime = 4; //  time to search the player after losing sight
    public float distanceToStop = 1.5f; // distance at which the ennemy will stop attacking

    #region PlayerInformations
    /// <summary>
    /// Vector3.zero doubles as "no position recorded". BeStunned fills it only when it is zero, and
    /// a failed search sets it back to zero.
    /// </summary>
    public Vector3 lastPlayerPosition = Vector3.zero; // variable de sauvegarde de la position du joueur sur le frame où l'ennemi l'a vu
    /// <summary>
    /// Makes the bullet-time scaling apply only once until Update leaves the bullet-time branch and
    /// clears this flag.
    /// </summary>
    public bool speedHasChanged = false;
    public GameObject fxNuit;
    public GameObject fxStunMono;
    #endregion

    // Use this for initialization
    void Start () {
        myNavMesh = this.GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player");

        CreepRunSpeedBase = CreepRunSpeed;
        // The speed is chosen from the inspector's starting state.
        ApplySpeed(false, state);

        // The Creep and Caster models have different skeletons, so the effect objects sit under
        // different bone paths.
        if (enemyType == EnemyType.Creep) {
            fxNuit = this.transform.FindChild("Ennemi_Cac_Pose_Neutre_V1/ENNEMI_CAC_SKELETON/ENNEMI_CAC_C_root_jnt/ENNEMI_CAC_C_midSpine_jnt/ENNEMI_CAC_C_chest_jnt/fx tir nuit").gameObject;
            fxStunMono = this.transform.FindChild("Ennemi_Cac_Pose_Neutre_V1/ENNEMI_CAC_SKELETON/ENNEMI_CAC_C_root_jnt/ENNEMI_CAC_C_midSpine_jnt/ENNEMI_CAC_C_chest_jnt/Fx stun mono cible").gameObject;
        } else {
            fxNuit = this.transform.FindChild("Ennemi_Distance_Pose_Neutre_V1/ENNEMI_RANGE/ENNEMI_DISTANCE_SKLTN/ENNEMI_DISTANCE_C_Root_jnt/ENNEMI_DISTANCE_C_MidSpine_jnt/ENNEMI_DISTANCE_C_Chest_jnt/fx tir nuit").gameObject;
            fxStunMono = this.transform.FindChild("Ennemi_Distance_Pose_Neutre_V1/ENNEMI_RANGE/ENNEMI_DISTANCE_SKLTN/ENNEMI_DISTANCE_C_Root_jnt/ENNEMI_DISTANCE_C_MidSpine_jnt/ENNEMI_DISTANCE_C_Chest_jnt/Fx stun mono cible").gameObject;
        }

        fxNuit.SetActive(false);
        fxStunMono.SetActive(false);
	}


    #region BulletTime

    // Applique le coefficient de bullet time pour chaque caractéristique de déplacement de l'ennemi
    private float ApplyBulletTimeSpeed(float speed)
    {
        // Only the first call multiplies. Later calls return the speed unchanged, so calling this
        // every frame does not compound. For example, speed 4 with otherTimeScale 0.25 becomes 1
        // on the first frame and stays 1.
        if (!speedHasChanged)
        {
            speed *= TimeManager.instance.otherTimeScale;
            speedHasChanged = true;
        }

        return speed;
    }
    #endregion
    

    #region Ralentissement

    /// <summary>
    /// Update starts this by name while isSlowed or isTagged is true, and it also starts slowFx.
    /// "slow" applies the slow speed for slowTime and then restores the state speed. "tag" only
    /// waits tagTime. Each branch clears its flag before the effect stops.
    /// </summary>
    IEnumerator AffectedByDash(string effectType)
    {
        if (effectType == "slow")
        {
            print("Début slow par dash");
            ApplySpeed(true, state);
            yield return new WaitForSeconds(slowTime);
            print("Fin slow par dash");
            isSlowed = false;
            ApplySpeed(false, state);
        } 
        else if (effectType == "tag")
        {
            print("Début tag par dash");
            yield return new WaitForSeconds(tagTime);
            print("Fin tag par dash");
            isTagged = false;
        }
        slowFx.StopEffect();

    }
    #endregion

    #region Berserk

    // Modelled on IaDIST: faster and firing quicker for the duration, then back to the base speed.
    IEnumerator BerserkMode(float duration)
    {
        // The multiplier applies to the current agent speed. After the duration, ApplySpeed resets
        // the speed from state rather than dividing it back.
        myNavMesh.speed = myNavMesh.speed * berserkCoefSpeed;
        fireRate = 0.5f;
        yield return new WaitForSeconds(duration);
        fireRate = 0.9f;
        ApplySpeed(false, state);
        isBerserk = false;
    }
    #endregion

    // Applique la bonne vitesse en fonction du type d'ennemi, gère aussi le ralentissement bullet time et de slow 
    private void ApplySpeed(bool isSlowed, int currentState)
    {
        // The isSlowed parameter, not the field of the same name, selects the slow speeds.
        if(isSlowed)
        {
            switch(enemyType)
            {
                case EnemyType.Caster:
                    myNavMesh.speed = CasterSlowSpeed;
                    break;
                case EnemyType.Creep:
                    myNavMesh.speed = CreepSlowSpeed;
                    break;
            }
        } 
        else
        {
           switch(enemyType)
            {
                case EnemyType.Caster:
                    if(state == 1)
                    {
                        myNavMesh.speed = CasterRunSpeed;
                    } 
                    else
                    {
                        myNavMesh.speed = CasterNormalSpeed;
                    }
                    break;
                case EnemyType.Creep:
                    if (state == 1)
                    {
                        myNavMesh.speed = CreepRunSpeed;
                    }
                    else
                    {
                        myNavMesh.speed = CreepNormalSpeed;
                    }
                    break;
            }
        }
    }

    // Will set the destination, the method at the moment is very crude
    private void Update()
    {
        // Same targeting effect toggling as the melee Cac script, but without the ShootManager
        // power flags. Here the stun effect needs balance of 0 or more.
        if (ShootManager.instance.tempEnemy == this.gameObject)
        {
            if (Balance.instance.balance == 1 && Input.GetAxis("Shot") < -0.05f)
            {
                fxNuit.SetActive(true);
            }
            else
            {
                fxNuit.SetActive(false);
            }
            if (Balance.instance.balance >= 0 && Input.GetButton("L1"))
            {
                fxStunMono.SetActive(true);
            }
            else
            {
                fxStunMono.SetActive(false);
            }
        }
        else
        {
            fxNuit.SetActive(false);
            fxStunMono.SetActive(false);
        }

        // The agent is stopped every frame the player is within 1.4 units.
        if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < 1.4f)
        {
            myNavMesh.Stop();
        }

        if (enemyType == EnemyType.Creep)
        {
            // Once the animator reports doAJump, the Creep's run speed becomes the jump speed.
            if (enemyAnimator.GetComponent<LaunchAnim>().doAJump)
            {
                CreepRunSpeed = CreepRunSpeedJump;
            }
        }

        // Outside bullet time, or while slowed or berserk, the speed is recomputed from state
        // every frame and the once-only flag is cleared for the next bullet time.
        if (TimeManager.instance.inBulletTime && !isSlowed && !isBerserk)
        {
              myNavMesh.speed = ApplyBulletTimeSpeed(myNavMesh.speed);
        }
        else
        {
            ApplySpeed(false, state);
            speedHasChanged = false;
        }

        if (isBerserk)
        {
            // Coroutines are started by name, with the duration passed as the single argument.
            this.StartCoroutine("BerserkMode", berserkTime);
        }

        if (isSlowed)
        {
            this.StartCoroutine("AffectedByDash", "slow");
            slowFx.StartEffect();
        }

        if (isTagged)
        {
            this.StartCoroutine("AffectedByDash", "tag");
            slowFx.StartEffect();
        }

        if (!isStunned)
        {
            if (enemyType == EnemyType.Creep)
            {
                if (state == 0)
                {
                    /*Path Following of the Ennemy goes here*/
                    KeepWalking();

                    // The Idle animation plays while waiting at a waypoint or when there is no
                    // patrol path.
                    if (isWaiting == false && walkPath.Length != 0)
                    {
                        animManager.UpdateAnimState("Walk");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Idle");
                    }

                }
                else if (state == 1)
                {
                    GoToThePlayer();

                    if (isAttacking)
                    {
                        animManager.UpdateAnimState("AtkLeft");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Run");
                    }

                    // A chasing Creep flags a jump only inside the band just short of
                    // distanceJump.
                    if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distanceJump && Vector3.Distance(this.gameObject.transform.position, player.transform.position) > distanceJump - 2f)
                    {
                        isJumping = true;
                    }
                }
                else if (state == 2)
                {
                    AttackThePlayer(false);

                    if (isAttacking)
                    {
                        animManager.UpdateAnimState("AtkLeft");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Run");
                    }

                    if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distanceJump && Vector3.Distance(this.gameObject.transform.position, player.transform.position) > distanceJump - 2f)
                    {
                        isJumping = true;
                    }
                }
                else if (state == 3)
                {
                    // A Creep enters state 3 from GoToThePlayer when the path to the player is
                    // partial. TakeCover returns it to state 1 once a complete path exists.
                    TakeCover(CheckCover().transform.position); // state 3 is a special type of action (take cover)

                    // The Creep switches to Idle once it is within 1 unit of the chosen cover
                    // point.
                    if (Vector3.Distance(this.gameObject.transform.position, CheckCover().transform.position) > 1f)
                    {
                        animManager.UpdateAnimState("Run");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Idle");
                    }
                }
            }
            else
            {
                if (state == 0)
                {
                    /*Path Following of the Ennemy goes here*/
                    KeepWalking();
                    // The Caster always plays Walk while patrolling, even when it has no path or
                    // is waiting at a waypoint.
                    animManager.UpdateAnimState("Walk");
                }
                else if (state == 1)
                {
                    GoToThePlayer();

                    if (isAttacking)
                    {
                        animManager.UpdateAnimState("AtkLeft");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Run");
                    }
                }
                else if (state == 2)
                {
                    AttackThePlayer(false);
                    if (isAttacking)
                    {
                        animManager.UpdateAnimState("AtkLeft");
                    }
                }
                else if (state == 3)
                {
                    GoToLastPlayerLocation();
                    animManager.UpdateAnimState("Run");
                }
                else if (state == 4)
                {
                    // A random cover is picked when none is set or the current one is not tagged
                    // "Cover".
                    if (coverToReach == null || coverToReach.tag != "Cover")
                    {
                        GetCover();
                    }
                    
                    // The Caster branch of TakeCover ignores this position and chooses its own
                    // point from coverToReach.
                    TakeCover(Vector3.zero);
                }

                // check les conditions de vie pour lancer la cover
                if (this.gameObject.GetComponent<LifeBar>().health <= this.gameObject.GetComponent<LifeBar>().maxHealth * lifeCoverPercent / 100 || Vector3.Distance(this.gameObject.transform.position, player.transform.position) < closeDistanceWithPlayer)
                {
                    // This check runs after the state dispatch, so a Caster in any state goes to
                    // cover. It fires when health is at or below lifeCoverPercent of maxHealth,
                    // for example 20 or less out of 100, or when the player is closer than
                    // closeDistanceWithPlayer.
                    state = 4;
                }
            }
        }
        else
        {
            animManager.UpdateAnimState("Stun");
            BeStunned();
        }
        // Exposed in the inspector for reading. It is refreshed every frame, stunned or not.
        distanceWithPlayer = Vector3.Distance(this.gameObject.transform.position, player.transform.position);
    }
	
    private void KeepWalking()
    {
        // The enemy walks to the current waypoint until within 1 unit. It then waits stayTime
        // there while turning to the waypoint's rotation, and advances to the next waypoint,
        // wrapping at the end.
        if (walkPath.Length != 0)
        {
            if (Vector3.Distance(this.gameObject.transform.position, walkPath[currentDestination].position) > distanceMaxTodestination)
            {
                myNavMesh.destination = walkPath[currentDestination].position;
            }
            else
            {
                isWaiting = true;
                waitingTime += Time.deltaTime;
                Quaternion newRotation = walkPath[currentDestination].transform.rotation;
                // Slerp with 2 * deltaTime turns the enemy gradually rather than snapping it.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotation, 2 * Time.deltaTime);
                if (waitingTime > stayTime[currentDestination])
                {
                    isWaiting = false;
                    waitingTime = 0;
                    if (currentDestination + 1 < walkPath.Length)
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

        // Spotting is checked on every patrol call, even when walkPath is empty.
        CheckIfPlayerSpotted();

    }

    private void CheckIfPlayerSpotted()
    {
        Vector3 targetDir = player.transform.position - this.transform.position;
        Vector3 forward = this.transform.forward;
        float angle = Vector3.Angle(targetDir, forward);

        // With fieldOfVision at 90, the player must be within 45 degrees of forward and 25 units,
        // or closer than 7 units at any angle.
        if ((angle < fieldOfVision / 2 && Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distanceVision) || Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distanceAggro)
        {
            switch (enemyType)
            {
                case EnemyType.Creep:
                    state = 1;
                    myNavMesh.destination = player.transform.position;
                    myNavMesh.speed = CreepRunSpeed;
                    break;
                case EnemyType.Caster:
                    // A Caster also needs a raycast of up to 100 units whose first hit is tagged
                    // "Player", so walls block its sight. A Creep switches to chase without this
                    // check.
                    RaycastHit rayHit;
                    if (Physics.Raycast(this.transform.position, player.transform.position - this.transform.position, out rayHit, 100))
                    {
                        if (rayHit.transform.gameObject.tag == "Player")
                        {
                            state = 1;
                            myNavMesh.destination = player.transform.position;
                            myNavMesh.speed = CasterRunSpeed;
                        }
                    }
                    break;
            }
        }
    }

    private void GoToThePlayer()
    {
        // For a Creep, an unreachable player, meaning a partial path, sends it to state 3 to look
        // for cover.
        if (enemyType == EnemyType.Creep)
        {
            NavMeshPath path = new NavMeshPath();
            myNavMesh.CalculatePath(player.transform.position, path);
            if (path.status == NavMeshPathStatus.PathPartial)
            {
                state = 3;
                return;
            }
        }
        myNavMesh.destination = player.transform.position;
        // Within distancePlayer, the enemy switches to the attack state.
        if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distancePlayer)
        {
            state = 2;
        }
    }

    private void AttackThePlayer(bool isCovering)
    {
        if (enemyType == EnemyType.Creep)
        {
            // A Creep swings only within distanceToStop. Farther away it clears isAttacking and
            // goes back to chasing.
            if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distanceToStop)
            {
                isAttacking = true;
                myNavMesh.Stop();
                Attack("Creep");
            }
            else
            {
                myNavMesh.destination = player.transform.position;
                isAttacking = false;
                state = 1;
            }
        }
        else
        {

            RaycastHit rayHit;
            // A Caster shoots only with a clear line of sight. Seeing the player records
            // lastPlayerPosition and aims the shooter. When covering, the Caster neither
            // approaches nor stops.
            if (Physics.Raycast(this.transform.position, player.transform.position - this.transform.position, out rayHit, 100))
            {
                if (rayHit.transform.gameObject.tag == "Player")
                {
                    animManager.UpdateAnimState("AtkLeft");
                    lastPlayerPosition = player.transform.position;
                    shooter.transform.LookAt(player.transform.position);

                    this.gameObject.transform.rotation = new Quaternion(this.gameObject.transform.rotation.x, shooter.transform.rotation.y, this.gameObject.transform.rotation.z, shooter.transform.rotation.w);

                    if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) > distancePlayer && !isCovering)
                    {
                        myNavMesh.destination = player.transform.position;
                    }
                    else if (Vector3.Distance(this.gameObject.transform.position, player.transform.position) < distancePlayer)
                    {
                        if (!isCovering)
                        {
                            myNavMesh.Stop();
                        }
                        
                        Attack("Snipe");
                    }
                    else
                    {
                        animManager.UpdateAnimState("Idle");
                    }
                }
                else
                {
                    animManager.UpdateAnimState("Idle");
                    // Losing sight sends the Caster to search state 3, unless it is already in
                    // cover state 4.
                    if (state != 4)
                    {
                        state = 3;
                    }
                }
            }
        }
    }

    private void Attack(string attackType)
    {
        if (attackType == "Creep")
        {
            // A new clip is chosen only when the sword animation is idle. Random.Range(0, 3) with
            // ints gives 0, 1 or 2, and only 2 exceeds 1.5, so about a third of swings are
            // vertical.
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
                sword.collider.enabled = true;
            }
            sword.animation.Play();
        }
        else
        {
            // For ranged attacks this only advances timer. Projectiles are spawned by AttackSnipe
            // through the public AttackDistance.
            timer += Time.deltaTime;
        }
    }
    
    public void AttackDistance() {
        AttackSnipe();
    }

    private void AttackSnipe()
    {
        // Positions the prefab itself before cloning, so the clone inherits the pose; the shooter
        // is set on the clone.
        enemyShot.transform.position = shooter.transform.position;
        enemyShot.transform.rotation = new Quaternion(shooter.transform.rotation.x, shooter.transform.rotation.y, shooter.transform.rotation.z, shooter.transform.rotation.w);

        // The speed is also written to the prefab before cloning, so the clone carries shotSpeed.
        enemyShot.GetComponent<MoveThis>().translationSpeedZ = shotSpeed;

        GameObject bullet = Instantiate(enemyShot) as GameObject;
        bullet.GetComponent<enemyBulletScript>().shooter = this.gameObject;

        timer = 0f;
        animManager.UpdateAnimState("AtkLeft");
    }

    private void AttackRiffle()
    {
        // Positions the prefab the same way as AttackSnipe but keeps the prefab's own projectile
        // speed.
        enemyShot.transform.position = shooter.transform.position;
        enemyShot.transform.rotation = new Quaternion(shooter.transform.rotation.x, shooter.transform.rotation.y, shooter.transform.rotation.z, shooter.transform.rotation.w);

        GameObject bullet = Instantiate(enemyShot) as GameObject;
        bullet.GetComponent<enemyBulletScript>().shooter = this.gameObject;

        timer = 0f;
        animManager.UpdateAnimState("AtkLeft");
    }

    private void BeStunned()
    {
        // A stunned Caster with no recorded position stores the player's current one.
        if (enemyType == EnemyType.Caster && lastPlayerPosition == Vector3.zero)
        {
            lastPlayerPosition = player.transform.position;
        }

        // As with the melee Cac script, holding the lock on this enemy pauses the stun timer.
        if (ShootManager.instance.tempEnemy == this.gameObject && Balance.instance.balance > -1 && Input.GetButton("L1"))
        {
            // rien
        }
        else
        {
            currentStunTime += Time.deltaTime;
        }
        
        myNavMesh.Stop();
        
        if (currentStunTime > stunDuration)
        {
            StopStun();
        }
    }

    public void StopStun()
    {
        // Ending a stun always returns the enemy to patrol, whatever its state was before.
        isStunned = false;
        currentStunTime = 0;
        state = 0;
    }
    
    private GameObject CheckCover()
    {
        GameObject closestCover = null;

        // The cover is the nearest CoverCAC-tagged object. The returned point is its child
        // farthest from the player. The result is null if no such object exists or it has no
        // children.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("CoverCAC").Length; i++)
        {
            if (i == 0)
            {
                closestCover = GameObject.FindGameObjectsWithTag("CoverCAC")[0];
            }
            else if (Vector3.Distance(this.gameObject.transform.position, GameObject.FindGameObjectsWithTag("CoverCAC")[i].transform.position) < Vector3.Distance(this.gameObject.transform.position, closestCover.transform.position))
            {
                closestCover = GameObject.FindGameObjectsWithTag("CoverCAC")[i];
            }
        }

        GameObject closestCoverPosition = null;

        if (closestCover != null)
        {
            for (int i = 0; i < closestCover.transform.childCount; i++)
            {
                if (i == 0)
                {
                    closestCoverPosition = closestCover.transform.GetChild(0).gameObject;
                }
                else if (Vector3.Distance(closestCover.transform.GetChild(i).position, player.transform.position) > Vector3.Distance(closestCoverPosition.transform.position, player.transform.position))
                {
                    closestCoverPosition = closestCover.transform.GetChild(i).gameObject;
                }
            }
        }
        
        return closestCoverPosition;
    }

    private void GoToLastPlayerLocation()
    {
        // Perte du joueur 
        currentSearchTime += Time.deltaTime;

        // The Caster walks to the last seen position while the player is hidden. If it sees the
        // player again it goes to state 2. If the raycast hits nothing, it does nothing this
        // frame.
        if (currentSearchTime < searchDurationTime)
        {
            RaycastHit rayHit;
            if (Physics.Raycast(this.transform.position, player.transform.position - this.transform.position, out rayHit, 100))
            {
                if (rayHit.transform.gameObject.tag != "Player")
                {
                    myNavMesh.destination = lastPlayerPosition;
                }
                else
                {
                    state = 2;
                }
            }
        }
        else
        {
            // After searchDurationTime seconds without regaining sight, the search is abandoned
            // and its data cleared.
            state = 0; // retour au patrol perte du joueur
            lastPlayerPosition = Vector3.zero;
            currentSearchTime = 0;
        }
    }

    private void GetCover()
    {
        // The integer Random.Range excludes its upper bound, so any child of covers can be picked.
        coverToReach = covers.transform.GetChild(Random.Range(0, covers.transform.childCount)).gameObject;
    }

    private void TakeCover(Vector3 coverPos)
    {
        // A Creep runs to coverPos and goes back to chasing once a complete path to the player
        // exists.
        if (enemyType == EnemyType.Creep)
        {
            myNavMesh.destination = coverPos;
            myNavMesh.speed = CreepRunSpeed;


            NavMeshPath path = new NavMeshPath();
            myNavMesh.CalculatePath(player.transform.position, path);
            if (path.status == NavMeshPathStatus.PathComplete)
            {
                state = 1;
            }
        } 
        else
        {
            // A Caster heads for the child of coverToReach farthest from the player, and keeps
            // shooting in covering mode.
            GameObject closestCoverPosition = null;
            for (int i = 0; i < coverToReach.transform.childCount; i++)
            {
                if (i == 0)
                {
                    closestCoverPosition = coverToReach.transform.GetChild(0).gameObject;
                }
                else if (Vector3.Distance(coverToReach.transform.GetChild(i).position, player.transform.position) > Vector3.Distance(closestCoverPosition.transform.position, player.transform.position))
                {
                    closestCoverPosition = coverToReach.transform.GetChild(i).gameObject;
                }
            }
            this.GetComponent<NavMeshAgent>().destination = closestCoverPosition.transform.position;
            AttackThePlayer(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // isJumping stays true while the enemy is inside a trigger named "Jumper".
        if (other.gameObject.name == "Jumper")
        {
            isJumping = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Jumper")
        {
            isJumping = false;
        }
    }
}

[System.Serializable]
public class Waypoint
{
    public GameObject waypoint;

    /// <summary>
    /// The inspector limits the wait to between 0 and 10.
    /// </summary>
    [Range(0f, 10f)]
    public float waitTimer;
}
