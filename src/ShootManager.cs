using System.Linq;
using UnityEngine;
/// <summary>
/// Drives the player's dark and light powers each frame: picks the enemy at screen centre, feeds
/// its health to the HUD, and turns the "Shot" axis into dark channelling (negative) or light
/// shooting (positive).
/// </summary>
public class ShootManager : MonoBehaviour
{
	public static ShootManager instance;

    public float verticalAutoAim=80;
    public float horizontalAutoAim=80;
    public GameObject darkBoom;
    public GameObject lightShot;
    public GameObject darkShotSpawn;
    public GameObject lightShotSpawn;
    public GameObject feedbackRaycast;
    public GameObject viseur;
    public lifeGaujeEnemy enemyLifeHUD;

    public GameObject tempEnemy;

    Transform _transform;

    public bool hasShooted = false;
    bool shootSoundPlayed = false; // Le son de tire est-il joué ?

    public float damageLightPerTick;
    public float damageDarkPerTick;
    public float damageDarkFinal;
    public bool canUseAttack;
    bool darkBurstGiven;
    public float burstTimer = 0;

    public float darkAttackMinDist=0;

    public LayerMask enemyLayer;

    private SFXPlayerLightAOE _scriptSfxLightAoe;

    public bool _sfxLightShootIsPlaying = false;

    public GameObject[] enemies;

    public bool canUsePowers = false;
    public float distanceToUsePowers;

    public GameObject signeDeflagration;
    int instancesSigne;

    public bool canUseDarkPower;
    bool ftuePushed;
    bool ftue2pushed;

    public GameObject ftueDarkBurstSignal;
    GameObject tempSignalFtue;

    public GameObject runeDark;
    public GameObject runeLight;
    bool runePlayed;

    private void Start()
    {
    	// Other scripts reach this component through the static instance; only the last one
    	// started is kept.
    	instance = this;
        lightShot.SetActive(false);
        _transform = transform;
        // Assumes at least one object tagged "AUDIO_PlayerPowers" carries SFXPlayerLightAOE;
        // otherwise FirstOrDefault yields null and the GetComponent call throws.
        _scriptSfxLightAoe = GameObject.FindGameObjectsWithTag("AUDIO_PlayerPowers")
            .Where(go => go.GetComponent<SFXPlayerLightAOE>() != null).FirstOrDefault()
            .GetComponent<SFXPlayerLightAOE>();
    }

    /// <summary>
    /// Sets canUsePowers. With a target, it is a range check against distanceToUsePowers; with no
    /// target, powers stay allowed only when balance is -1 or lower.
    /// </summary>
    void CheckDistanceWithTempEnemy()
    {
    	if((tempEnemy != null))
    	{
    		if(Vector3.Distance(_transform.position, tempEnemy.transform.position) <= distanceToUsePowers)
	    	{
	    		canUsePowers = true;
	    	}
	    	else
	    	{
	    		canUsePowers = false;
	    	}
    	}
    	else if(Balance.instance.balance > -1)
    	{
    		canUsePowers = false;
    	}
    	else
    	{
    		canUsePowers = true;
    	}

    }


    // Update is called once per frame
    void Update()
    {
        if(TimeManager.instance.gamePaused) {
            return;
        }


        // Re-collected every frame so that spawned or destroyed enemies are picked up before the
        // screen-centre search.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");


        CheckDistanceWithTempEnemy();

        // Range depends on the balance side: 30 units when balance is above zero, 8 otherwise. It
        // is set after CheckDistanceWithTempEnemy, so that check uses the previous frame's value.
        if(Balance.instance.balance>0)
        {
        	distanceToUsePowers = 30;
        }
        else
        {
        	distanceToUsePowers = 8;
        }
        // The search runs twice when it succeeds; both calls see the same enemies array, so they
        // return the same enemy.
        if (CheckEnemyLifeToDisplay() != null && !TimeManager.instance.inCinematic) // Si l'ennemi et sa vie sont à afficher = non null
        {
            tempEnemy = CheckEnemyLifeToDisplay(); // On récupère l'ennemi concerné
            enemyLifeHUD.DisplayEnemyLife( tempEnemy.GetComponent<LifeBar>().health ); // on met à jour la vie transmise au script
        }
        else
        {
            // On annule les appels à la fonction ou on la blind pour quand elle ne sera plus appelée, elle arrête d'update la vie voire carrément d'en
            //appeler une nouvelle
            enemyLifeHUD.Hide();
            tempEnemy = null;
        }


        if (canUseAttack && !ThirdPersonControllerCS.instance.inInterativeCutScene)
        {
            // Dark channel: the trigger must be pushed below -0.05 with balance above zero, and
            // both power flags must be set.
            if (Input.GetAxis("Shot") < -0.05f && Balance.instance.balance > 0 && canUseDarkPower && canUsePowers)
            {
                // Damage ticks only while the target is closer than darkAttackMinDist; the burst
                // timer builds up here and is reset when out of range.
                if (tempEnemy != null && Vector3.Distance(_transform.position, tempEnemy.transform.position) < darkAttackMinDist)
                {
                    burstTimer += Time.deltaTime;
                    darkBurstGiven = false;
                    PFA_CamControl3.instance.horizontalAimingSpeed = 90f;
                    tempEnemy.GetComponent<LifeBar>().health -= damageDarkPerTick * TimeManager.instance.playerDeltaTime;

                    if(!runePlayed)
                    {
                        runeDark.SendMessage("DoRuneFade");
                        PlayerDarkAttack_QTE.instance.PlaySfxDarkAttack();
                        runePlayed = true;
                    }
                        
                    // After 1.5 s of channelling, a marker is spawned once per channel.
                    // instancesSigne blocks repeats until release resets it to 0. The first time
                    // ever, the tutorial signal, event and bullet time are shown instead of the
                    // regular marker.
                    if(burstTimer > 1.5f && instancesSigne == 0) // premiere frame passée
                    {
                    	if(!ftuePushed)
                    	{
                    		tempSignalFtue = Instantiate(ftueDarkBurstSignal, tempEnemy.transform.position, Quaternion.identity) as GameObject;
                	        FTUEGUI.instance.StartCoroutine ("DoDarkBustEvent");
							TimeManager.instance.DoFTUEBulletTime(0.01f, 0.005f, 0f);
                	        ftuePushed = true;
                    	}
                    	else
                    	{
                        	Instantiate(signeDeflagration,tempEnemy.transform.position,Quaternion.identity) ;
                        }

                    instancesSigne ++;
                     VibrationManager.instance.StartCoroutine("VibrateOneShot");
                    }
                }
                else
                {
                    burstTimer = 0;
                }
            }
            // Light shot: a positive trigger with balance below zero, unless light attacks are
            // locked after a warp.
            if (Input.GetAxis("Shot") > 0.05f && Balance.instance.balance < 0 && !Cristal.instance.lockLightAttackAfterWarp)
            {

                // This flag keeps the looping sound from restarting every frame; StopAttackLight
                // clears it.
                if(!_sfxLightShootIsPlaying){ // Si pas déjà en cours de lecture
                    _sfxLightShootIsPlaying = true;
                    _scriptSfxLightAoe.PlaySfxLightAoe(); // Jouer le son
                }

                if(!runePlayed)
                {
                    runeLight.SendMessage("DoRuneFade");
                    runePlayed = true;
                }


                lightShot.SetActive(true);
              
                VibrationManager.instance.SetVibration(0.25f,0.25f);
                PFA_CamControl3.instance.horizontalAimingSpeed = 90f;
            }
            // Trigger released (dead zone ±0.05): aiming speed, rune and dark sound are reset, and
            // the dark burst is resolved.
            if (Input.GetAxis("Shot") > -0.05f && Input.GetAxis("Shot") < 0.05f )
            {
                PFA_CamControl3.instance.horizontalAimingSpeed = 180f;

                runePlayed = false;
                RuneHandler.instance.ResetRune();
                PlayerDarkAttack_QTE.instance.StopSfxDarkAttack();
                if (Balance.instance.balance > 0)
                {
                    // A light shot still on from before the balance rose is stopped too.
                    if (_sfxLightShootIsPlaying)
                        StopAttackLight();
                    if (tempEnemy != null)
                    {
                        if(!darkBurstGiven && canUseDarkPower)
                        {
                            // The first release after the tutorial signal only plays the camera
                            // event. Real bursts start from the next release.
                            if(!ftue2pushed && ftuePushed)
                            {
                            	PFA_CamControl3.instance.StartCoroutine("DoCameraCustomEvent");
                            	ftue2pushed = true;
                            }
                            else if(burstTimer > 1.5f && burstTimer < 2f && ftue2pushed)
                            {
                                PlayerDarkAttack_QTE.instance.PlaySfxDarkQte();

                            	// Enemies with IACac take a flat damageDarkFinal*10. Others take
                            	// damage scaled by channel time, e.g. damageDarkFinal 20 at 1.8 s
                            	// gives 10*1.8 = 18.
                            	if(tempEnemy.GetComponent<IACac>() != null)
                            	{
                            		Instantiate(darkBoom, tempEnemy.GetComponent<Cac>().GetFxNight().transform.position, Quaternion.identity);
	                            	tempEnemy.GetComponent<Cac>().GetFxNight().SetActive(false);
	                                tempEnemy.GetComponent<LifeBar>().health -= damageDarkFinal * 10;
                            	}
                            	else
                            	{
                            		Instantiate(darkBoom,  tempEnemy.GetComponent<EnemyDist>().GetFxNight().transform.position, Quaternion.identity);
	                            	tempEnemy.GetComponent<EnemyDist>().GetFxNight().SetActive(false);
	                                tempEnemy.GetComponent<LifeBar>().health -= (damageDarkFinal/2)*burstTimer;
                            	}
                                
                            }
                            if(tempSignalFtue!=null)
                            	Destroy(tempSignalFtue);
                            darkBurstGiven = true;
                        }
                        burstTimer = 0;
                        canUseDarkPower = true;
                        instancesSigne = 0;

                    }
                    else
                    {
                        burstTimer = 0;
                    }

                }else{ // Si en Light Power
                    StopAttackLight();
                }
            }
        }
    }
	
	/// <summary>
	/// Tutorial version of the burst. Its FX comes from Cac, or from EnemyDist when there is no Cac;
	/// the enemy needs a LifeBar.
	/// </summary>
	public void DoFTUEBurst(GameObject enemy)
	{
    	GameObject fxNight = enemy.GetComponent<Cac>() != null ? enemy.GetComponent<Cac>().GetFxNight() : enemy.GetComponent<EnemyDist>().GetFxNight();
    	Instantiate(darkBoom, fxNight.transform.position, Quaternion.identity);
    	fxNight.SetActive(false);
    	enemy.GetComponent<LifeBar>().health -= damageDarkFinal * 10;
	}

    public void StopAttackLight() {
        _scriptSfxLightAoe.StopSfxLightAoe();
        _sfxLightShootIsPlaying = false;

        lightShot.SetActive(false);
        PFA_CamControl3.instance.horizontalAimingSpeed = 180f;
        VibrationManager.instance.SetVibration(0,0);
    }

    /// <summary>
    /// Returns the first enemy whose position falls in the centre screen window, with nothing on
    /// enemyLayer between it and the camera; returns null if there is none.
    /// </summary>
    GameObject CheckEnemyLifeToDisplay() // Fonction de raycast vers le bas, vers tout les ennemi à la ref
    {
        foreach (GameObject enemi in enemies)
        {
            // The sixth character of the name picks the branch, so enemy names must have at least
            // 6 characters.
            if (enemi.name[5] == 'C') // Si c'est un enemi CaC
            {
                // Cam de face sur cac ?
                Vector3 screenPoint = Camera.main.WorldToViewportPoint(enemi.transform.position);
                if (screenPoint.x > 0.45 && screenPoint.x < 0.55 && screenPoint.y > 0.45 && screenPoint.y < 0.55 && IsOnScreen(enemi))
                {
                    Ray camRay = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0.0f));
                    RaycastHit hit;

                    if (!Physics.Raycast(camRay, out hit, Vector3.Distance(Camera.main.transform.position, enemi.transform.position), enemyLayer)) // Pas d'obstacle entre ennemi et cam, on utilise le layer des ennemis
                    {
                        return enemi;
                    }
                }
            }
            else // Si c'est un enemi distance
            {
                // Cam de face sur cac ?
                Vector3 screenPoint = Camera.main.WorldToViewportPoint(enemi.transform.FindChild("Cube").transform.position);
                // Ranged enemies are tested through their "Cube" child and get a taller window: y
                // from 0.35 to 0.65 instead of 0.45 to 0.55.
                if (screenPoint.x > 0.45 && screenPoint.x < 0.55 && screenPoint.y > 0.35 && screenPoint.y < 0.65 && IsOnScreen(enemi))
                {
                    Ray camRay = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0.0f));
                    RaycastHit hit;

                    if (!Physics.Raycast(camRay, out hit, Vector3.Distance(Camera.main.transform.position, enemi.transform.position), enemyLayer)) // Pas d'obstacle entre ennemi et cam, on utilise le layer des ennemis

                        return enemi;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True when the object's collider bounds touch the main camera frustum. The object must have a
    /// collider.
    /// </summary>
    private bool IsOnScreen(GameObject ob) // Fonction savoir si le GO est sur l'écran, Appeller à l'interieur d'un ForEach
    {
        Plane[] cam_planes_ = GeometryUtility.CalculateFrustumPlanes(Camera.main);

        if (GeometryUtility.TestPlanesAABB(cam_planes_, ob.collider.bounds))
        {
            // le joueur voit l'objet (sur lequel etait placé ShootManager) et son collider au mini
            return true;
            // sinon (if false) cela signifie que le joueur ne voit pas l'objet (de cet instant), ou son collider si utiliser en conditions supplémentaires te telles que en tant que condition d'execution d'une fonction
        }
        return false;
    }

    /// <summary>
    /// Returns the world point under screen centre within 500 units and moves the feedback marker
    /// there. Returns Vector3.zero when nothing is hit.
    /// </summary>
    public Vector3 Raycaster()
    {
        Ray camRay = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0.0f));

        RaycastHit hit;

        if (Physics.Raycast(camRay, out hit, 500f))
        {
            Debug.DrawLine(camRay.origin, hit.point);
            feedbackRaycast.transform.position = hit.point;
            return hit.point;
        }
        return Vector3.zero;
    }
}
