/*
 * Manages a melee enemy's status on top of its IACac AI and its LaunchAnim animator. Each frame it
 * shows or hides the targeting effects, runs the stun routine while stunned, rescales navigation
 * speed for bullet time, and reacts to death or to lost health. A stun begins when
 * SetStunValue(true) is called and ends in StopStun, which hands the AI back to the attack or idle
 * state. Jump and AffectedByDash are coroutines that change the AI's speed for a while and then
 * restore it and reset their own flags.
 */
using UnityEngine;
using System.Collections;

public class Cac : MonoBehaviour {

    /// <summary>
    /// Awake replaces this prefab reference with an instance parented to the enemy. On death, that
    /// instance is cloned again to play the disappearance sound.
    /// </summary>
    public GameObject CacSounds;

    /// <summary>
    /// Guards the death branch in Update so the disappearance sound is spawned only once.
    /// </summary>
    bool _soundsOn = false;

    LifeBar _scriptLifeBar;

    public bool _isStunned = false;
    bool _isSlowed = false;
    bool _isTagged = false;

    IACac _scriptIACac;
    LaunchAnim _scriptAnimManager;
    GameObject _player;

    GameObject _fxNuit;
    GameObject _fxStunMono;
    public PKFxFX slowFx;
    public float slowTime = 3f;
    public float tagTime = 5f;

    /// <summary>
    /// Health snapshot taken while the AI is idle. Update compares it with the current health to
    /// detect damage. Starting at 100 means any other starting health counts as damage once the AI
    /// is idle.
    /// </summary>
    private float _lastLife = 100;

    public float distanceJump = 12f;
    /// <summary>
    /// Distance to the player under which the attack state starts the Jump coroutine. distanceJump,
    /// by contrast, is passed to UpdateSpeed as a speed.
    /// </summary>
    float _maxDistJump = 6f;
    bool _canJump = true;

    /// <summary>
    /// Measured in seconds of TimeManager.otherDeltaTime, not Time.deltaTime.
    /// </summary>
    float _stunDuration = 3;

    #region boolParameter

    bool _inBulletTime = false;

    #endregion

    /// <summary>
    /// this part is for stunned value that is called when
    /// this Bool is changed
    /// </summary>
    public void SetStunValue(bool value)
    {
        _isStunned = value;
        // Only the true case starts the AI's "CallBackUp" coroutine, by name. Passing false just
        // clears the flag and leaves _stunTimer as it was.
        if (value)
        {
            _scriptIACac.StartCoroutine("CallBackUp");
        }
    }

    /// <summary>
    /// this part is for tagged value that is called when
    /// player use tag skill
    /// </summary>
    public bool GetStatusTagged()
    {
        return _isTagged;
    }

    public GameObject GetFxNight()
    {
        return _fxNuit;
    }
    
    #region Methods

    void Awake()
    {
        // instantiate sound script
        CacSounds = Instantiate(CacSounds) as GameObject;
        // Parenting keeps the sound object following the enemy as it moves.
        CacSounds.transform.parent = this.transform;
        CacSounds.transform.position = this.transform.position;
    }

    void Start() {
        // OnStart runs before the LifeBar lookup. Update needs both references from the first
        // frame.
        this.OnStart();
        _scriptLifeBar = this.GetComponent<LifeBar>();
    }

    void OnStart()
    {
        _scriptIACac = this.GetComponent<IACac>();
        _player = GameObject.FindGameObjectWithTag("Player");
        // The effect objects are found by exact hierarchy path. If the path does not resolve,
        // reading .gameObject throws and the rest of OnStart does not run.
        _fxNuit = this.transform.FindChild("Ennemi_Cac_Pose_Neutre_V1/ENNEMI_CAC_SKELETON/ENNEMI_CAC_C_root_jnt/ENNEMI_CAC_C_midSpine_jnt/ENNEMI_CAC_C_chest_jnt/fx tir nuit").gameObject;
        _fxStunMono = this.transform.FindChild("Ennemi_Cac_Pose_Neutre_V1/ENNEMI_CAC_SKELETON/ENNEMI_CAC_C_root_jnt/ENNEMI_CAC_C_midSpine_jnt/ENNEMI_CAC_C_chest_jnt/Fx stun mono cible").gameObject;
        
        // Only direct children are searched, and the first child carrying a LaunchAnim is used.
        foreach (Transform child in this.transform)
        {
            if (child.GetComponent<LaunchAnim>() != null)
            {
                _scriptAnimManager = child.GetComponent<LaunchAnim>();
                break;
            }
        }

        // Both effects start hidden. CheckFxStatus turns them on only while this enemy is
        // targeted.
        _fxNuit.SetActive(false);
        _fxStunMono.SetActive(false);
    }

    void Update() {

        // 1 - On affiche les Fx des pouvoirs quand le perso est targeté
        CheckFxStatus();

        // 2 - Si l'ennemi est ralenti on attend que son temps
        //        soit fini pour continuer de l'updater
        if (_isStunned) {
            UpdateStatus();
        }

        // 3 - Check bullet time
        CheckBulletTime();

        // 4 - Mort du panda
        if (_scriptLifeBar.health <= 0 && !_soundsOn)
        {
            _soundsOn = true;
            // The clone plays the sound at the enemy's current position and is destroyed after 5
            // seconds.
            GameObject temp = Instantiate(CacSounds) as GameObject;
            temp.transform.position = this.transform.position;
            temp.GetComponent<Sfx_EnemyCacSounds>().PlaySfxDisparition();
            Destroy(temp, 5);
            slowFx.StopEffect();
        }
        else if (!_isStunned && _scriptLifeBar.health != _lastLife && _scriptIACac.GetState() == "idle")
        {
            // Any health change since the last idle snapshot triggers an attack. For example, with
            // _lastLife at 100 and health at 80, an idle, unstunned AI switches to "attack".
            _scriptIACac.UpdateState("attack");
        }
    }

    /// <summary>
    /// While bullet time is on and the enemy is not slowed, the agent speed is set every frame to
    /// the AI's current speed times otherTimeScale. _inBulletTime makes the exit branch run once,
    /// recomputing the speed with the restored scale. Slowed enemies are skipped so their slow
    /// speed is left alone.
    /// </summary>
    void CheckBulletTime() {
        // Check le bullet time
        if (TimeManager.instance.inBulletTime && !_isSlowed) {
            // mise a l'echelle du temps pour la navMeshSpeed
            _scriptIACac.GetNavhMesh().speed = _scriptIACac.GetCurrentSpeed() * TimeManager.instance.otherTimeScale;
            _inBulletTime = true;
        } else if (_inBulletTime && !TimeManager.instance.inBulletTime) {
            // update la speed lors de la sortie du bullet time
            _scriptIACac.GetNavhMesh().speed = _scriptIACac.GetCurrentSpeed() * TimeManager.instance.otherTimeScale;
            _inBulletTime = false;
        }
    }

    void CheckFxStatus() {
        // Effects show only on the enemy ShootManager currently targets. The night effect needs
        // balance exactly 1, the Shot axis below -0.05 and dark power allowed. The stun effect
        // needs balance above 0, L1 held and both power flags set.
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
    /// Update calls this only while stunned, so the state switch below runs in this file only from
    /// StopStun's final call, after _isStunned is cleared.
    /// </summary>
    public void UpdateStatus() {
        if (!_isStunned) {
            switch (_scriptIACac.GetState()) {
                case "idle":
                    // On update la vie du panda
                    _lastLife = _scriptLifeBar.health;
                    // Si il est pas déjà en mode attque => marche a dos devant le player
                    if (!_scriptIACac.GetStatus()) {
                        // If GetStatus is false the enemy walks, otherwise it stands idle.
                        _scriptAnimManager.UpdateAnimState("Walk");
                    } else {
                        _scriptAnimManager.UpdateAnimState("Idle");
                    }
                    break;
                case "attack":
                    _scriptAnimManager.UpdateAnimState("Run");

                    // Saut tout les X sec vers le joueur
                    if (Vector3.Distance(this.gameObject.transform.position, _player.transform.position) < _maxDistJump) {
                        if (_canJump) {
                            this.StartCoroutine("Jump");
                            CacSounds.GetComponent<Sfx_EnemyCacSounds>().PlaySfxAttack();
                        }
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

    // Lorsque l'IA est stunned elle reste bloqué la dernière position où elle était
    // le timer du stun update qu'une fois les 2 conditions suivantes réunies :
    // 1 - L1 pas appuyé
    // 2 - Le panda n'est pas targeté
    private Vector3 _stunPos;
    /// <summary>
    /// A zero timer marks a stun that has just begun. The first call sets the "stun" state, records
    /// the position, picks the Lock or Stun animation, and adds one delta so this setup does not
    /// repeat.
    /// </summary>
    float _stunTimer = 0;
    void UpdateStunEffect() {
        if (_stunTimer  == 0) {
            _scriptIACac.UpdateState("stun");
            _stunPos = this.transform.position;
            if (ShootManager.instance.tempEnemy == this.gameObject && Balance.instance.balance > -1 && Input.GetButton("L1")) {
                _scriptAnimManager.UpdateAnimState("Lock");
            } else {
                _scriptAnimManager.UpdateAnimState("Stun");
            }
            _stunTimer += TimeManager.instance.otherDeltaTime;
        }
        // The position is overwritten on every call, which freezes the enemy where the stun began.
        this.transform.position = _stunPos;
        // While this enemy is targeted, balance is above -1 and L1 is held, the timer does not
        // advance. The stun therefore lasts as long as that lock is held.
        if (ShootManager.instance.tempEnemy == this.gameObject && Balance.instance.balance > -1 && Input.GetButton("L1")) {
            return;
        } else {
            _stunTimer += TimeManager.instance.otherDeltaTime;
        }
        // Pointing the agent at its own position and stopping it keeps the navmesh from pulling
        // the enemy away.
        _scriptIACac.GetNavhMesh().destination = this.transform.position;
        _scriptIACac.GetNavhMesh().Stop();
        // With otherDeltaTime at 0.02, a 3 second stun ends after about 150 calls made without the
        // lock.
        if (_stunTimer > _stunDuration) {
            StopStun();
        }
    }

    void StopStun() {
        // Resetting the timer to 0 makes the next stun run the setup branch again. The closing
        // UpdateStatus call then refreshes the animation in the same frame.
        _isStunned = false;
        _stunTimer = 0f;
        if (_scriptIACac.CheckIfPlayerNearAfterStun()) {
            _scriptIACac.UpdateState("attack");
        } else {
            _scriptIACac.UpdateState("idle");
        }
        UpdateStatus();
    }

    /// <summary>
    /// For 1 second the AI's speed is set to distanceJump while the animator's Jump coroutine
    /// plays. Then the attack state and attackRunSpeed are restored. Random.Range with ints returns
    /// 3 to 6, so the cooldown is 3 to 6 whole seconds.
    /// </summary>
    IEnumerator Jump() {
        _canJump = false;
        _scriptIACac.UpdateSpeed(distanceJump);
        _scriptAnimManager.StartCoroutine("Jump");
        yield return new WaitForSeconds(1f);
        _scriptIACac.UpdateState("attack");
        _scriptIACac.UpdateSpeed(_scriptIACac.attackRunSpeed);
        yield return new WaitForSeconds(Random.Range(3, 7));
        _canJump = true;
    }

    public IEnumerator AffectedByDash(string effectType) {

        // If a slow or tag is already running, the call returns at once, so the two effects never
        // stack.
        if (_isSlowed || _isTagged) {
            yield break;
        }

        // For any effectType other than "slow" or "tag", the effect is started and stopped
        // straight away without waiting.
        slowFx.StartEffect();
        if (effectType == "slow") {
            _isSlowed = true;
            _scriptIACac.UpdateSpeed(_scriptIACac.slowRunSpeed);
            yield return new WaitForSeconds(slowTime);
            // The speed is restored to attackRunSpeed whatever speed the AI had before the slow.
            _scriptIACac.UpdateSpeed(_scriptIACac.attackRunSpeed);
            _isSlowed = false;
        } else if (effectType == "tag") {
            _isTagged = true;
            // GetStatusTagged reports true for this tagTime window.
            yield return new WaitForSeconds(tagTime);
            _isTagged = false;
        }
        slowFx.StopEffect();
    }

    #endregion
}
