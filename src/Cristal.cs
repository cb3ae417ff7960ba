/*
 * Controls the single crystal that the player charges in order to warp it between the points in
 * cristalWarps, always placed 1.5 units above a point. While the player stays in its trigger, it
 * shows the tutorial screens and spawns the charge HUD. Pressing the Shot axis in a direction
 * allowed by Balance starts a charge that speeds up the animation and plays the charge sound.
 * Update cancels the charge when the stick and shoulder buttons are released. WarpCristal, started
 * by name from outside, moves the crystal along a fixed graph of points, sets its dark or light
 * state from the stick, and counts the warps in nbWarps, which drives the tutorial steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cristal : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awakened crystal is the one other scripts reach.
    /// </summary>
    public static Cristal instance;

    GameObject cristalAnim;
    public GameObject cristalSounds;
    SfxCrystal _scriptSFX;
    /// <summary>
    /// When true, ManageApparence hides both effects whatever isDark says.
    /// </summary>
    public bool isEmpty;
    public bool isDark;
    public GameObject cristalHUD;
    GameObject hud;

    public GameObject[] cristalFX;

    /// <summary>
    /// Needs at least seven entries, because indices 0 to 6 are used directly.
    /// </summary>
    public List<GameObject> cristalWarps = new List<GameObject>();
    /// <summary>
    /// Counts completed warps: 0 and 1 pick the tutorial step, 3 starts the dash explanation, and 0
    /// changes which HUD child is hidden.
    /// </summary>
    public int nbWarps;

    public bool isCharging;
    float originalAnimSpeed;
    // Checker pour délai avant attaque
    public bool lockLightAttackAfterWarp;
    public bool canCharge;
    /// <summary>
    /// Makes each tutorial step show once; WarpCristal resets it so the next step can fire.
    /// </summary>
    bool cristalTutoPushed = false;
    /// <summary>
    /// Gates HUD spawning in OnTriggerStay; WarpCristal clears it only when nbWarps is still below
    /// 1.
    /// </summary>
    public bool canPushHUD;
    #region Awake
    void Awake()
    {
        instance = this;
    }
    #endregion
    #region Start

	void Start () 
    {
        // Needs the child path Crystal/Crystal_Anim with a legacy Animation clip named "Take 001".
        cristalAnim = transform.FindChild("Crystal").transform.FindChild("Crystal_Anim").transform.gameObject;
        // WarpCristal finds the current point by comparing against exactly this offset, so any
        // code that moves the crystal must use the same 1.5 units.
        transform.position = cristalWarps[0].transform.position + Vector3.up * 1.5f;

        // Replaces the prefab reference with a live instance parented to the crystal, so the sound
        // follows it.
        cristalSounds = Instantiate(cristalSounds) as GameObject;
        cristalSounds.transform.parent = transform;
        cristalSounds.transform.position = transform.position;
        _scriptSFX = cristalSounds.GetComponent<SfxCrystal>();

        // Saved so the fivefold speed-up set on charge can be undone in Update, WarpCristal and
        // OnTriggerExit.
        originalAnimSpeed = cristalAnim.animation["Take 001"].speed;
        canCharge = true;
	}
    #endregion
    #region Update
    void Update()
    {
        ManageApparence();
        
        // si stop de la charge
        if (Input.GetAxis("Shot") > -0.05f && Input.GetAxis("Shot") < 0.05f && hud != null && !Input.GetButton("L1") && !Input.GetButton("R1"))
        {
            if (isCharging)
            {
                cristalAnim.animation["Take 001"].speed = originalAnimSpeed;
                _scriptSFX.StopSfxCrystal();
            }
            isCharging = false;
        }
    }
    #endregion

    #region Ficelle Cristal // changz apparence du cristal selon son état
    /// <summary>
    /// Runs every frame: cristalFX[0] is shown when dark and cristalFX[1] when light.
    /// </summary>
    void ManageApparence()
    {
        if (!isEmpty)
        {
            if (isDark)
            {
                cristalFX[0].SetActive(true);
                cristalFX[1].SetActive(false);
            }
            else
            {
                cristalFX[1].SetActive(true);
                cristalFX[0].SetActive(false);
            }
        }
        else
        {
            cristalFX[0].SetActive(false);
            cristalFX[1].SetActive(false);
        }
            
    }
    #endregion
    #region CustomWarp // Warp spécial pour FTUE
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so one of the two listed points is
    /// chosen. Setting nbWarps to 4 places the crystal past both tutorial steps and past the value
    /// 3 that starts the dash explanation.
    /// </summary>
    public void CustomWarp(bool topCaverne)
    {
        List<GameObject> warpsPoints = new List<GameObject>();
        if (topCaverne)
        {
            warpsPoints.Add(cristalWarps[4]);
            warpsPoints.Add(cristalWarps[5]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
            isDark = true;
            isEmpty = false;
    
            nbWarps = 4;
        }
        else
        {
            warpsPoints.Add(cristalWarps[5]);
            warpsPoints.Add(cristalWarps[6]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
            isDark = false;
            isEmpty = false;
    
            nbWarps = 4;
        }

            

    }
    #endregion
    #region WarpCristal // Warp Normal
    /// <summary>
    /// Undoes any charge first, then locks light attacks, and unlocks them after one second of
    /// scaled time.
    /// </summary>
    IEnumerator WarpCristal()
    {
        _scriptSFX.StopSfxCrystal();
        cristalAnim.animation["Take 001"].speed = originalAnimSpeed;
        lockLightAttackAfterWarp = true;
        cristalTutoPushed = false;
        if (nbWarps < 1)
        {
            canPushHUD = false;
        }
        List<GameObject> warpsPoints = new List<GameObject>();
        // From point 0 or 1, a positive stick goes to 2 and a negative stick goes to 1. With the
        // stick in the dead zone the crystal stays where it is.
        if(transform.position == cristalWarps[0].transform.position + Vector3.up *1.5f || transform.position == cristalWarps[1].transform.position + Vector3.up * 1.5f)
        {
            if (Input.GetAxis("Shot") > 0.05f)
            {
                transform.position = cristalWarps[2].transform.position + Vector3.up * 1.5f;
            }
            else if (Input.GetAxis("Shot") < -0.05f)
            {
                transform.position = cristalWarps[1].transform.position + Vector3.up * 1.5f;
            }
        }
        else if (transform.position == cristalWarps[2].transform.position + Vector3.up * 1.5f)
        {
             // From point 2 the next point is always 3.
             transform.position = cristalWarps[3].transform.position + Vector3.up * 1.5f;
        }
        else if (transform.position == cristalWarps[3].transform.position + Vector3.up * 1.5f && Balance.instance.balance == -1)
        {
            warpsPoints.Add(cristalWarps[4]);
            warpsPoints.Add(cristalWarps[5]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
        }
        else if (transform.position == cristalWarps[3].transform.position + Vector3.up * 1.5f && Balance.instance.balance ==1)
        {
            warpsPoints.Add(cristalWarps[5]);
            warpsPoints.Add(cristalWarps[6]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
        }
        else if (transform.position == cristalWarps[4].transform.position + Vector3.up * 1.5f)
        {
            warpsPoints.Add(cristalWarps[5]);
            warpsPoints.Add(cristalWarps[6]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
        }
        else if (transform.position == cristalWarps[5].transform.position + Vector3.up * 1.5f)
        {
            warpsPoints.Add(cristalWarps[4]);
            warpsPoints.Add(cristalWarps[6]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
        }
        else if (transform.position == cristalWarps[6].transform.position + Vector3.up * 1.5f)
        {
            warpsPoints.Add(cristalWarps[4]);
            warpsPoints.Add(cristalWarps[5]);
            transform.position = warpsPoints[Random.Range(0, warpsPoints.Count)].transform.position + Vector3.up * 1.5f;
        }

        if(hud != null)
            Destroy(hud);

        // The colour follows the stick direction at the moment of the warp; in the dead zone
        // isDark keeps its value.
        if (Input.GetAxis("Shot") > 0.05f)
        {
            isDark = true;
        }
        else if (Input.GetAxis("Shot") < -0.05f)
        {
            isDark = false;
        }
        isEmpty = false;

        warpsPoints.Clear();

        nbWarps ++;
        isCharging = false;
        ViseurPlacement.instance.ResetViseur();
        // WaitForSeconds uses scaled time, so the attack lock lasts longer while the game is
        // slowed.
        yield return new WaitForSeconds(1f);
        lockLightAttackAfterWarp = false;

        if(nbWarps == 3)
        {
            FTUEGUI.instance.StartCoroutine("ExplainDash");
        }
    }
    #endregion

    #region sizeGUI // HUD semblable quel que soit la réfolution
    /// <summary>
    /// Only width and height are scaled, by Screen.width / 1080, and x and y are left unchanged.
    /// For example, at 1920 pixels wide the rate is about 1.778, so a 100×50 rect becomes about
    /// 177.8×88.9. Rect is a struct, so callers must use the returned value.
    /// </summary>
    public Rect sizeGUI(Rect originalRect)
    {
        float rate = Screen.width / 1080f;
        originalRect.width *= rate;
        originalRect.height *= rate;

        return originalRect;
    }
    #endregion

    #region OnTriggerStay // Gère apparition HUD + Tuto
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // A viewport x between 0.45 and 0.55 means the crystal is near the horizontal centre
            // of the screen; y between 0 and 1 keeps it within the screen vertically.
            Vector3 screenPos = Camera.main.WorldToViewportPoint(transform.position);
            #region Check Tuto Cristal
            if (nbWarps == 0 && !cristalTutoPushed)
            {
                // The first tutorial step also requires the player to be grounded.
                if (screenPos.x > 0.45f && screenPos.x < 0.55f && screenPos.y > 0 && screenPos.y < 1 && ThirdPersonControllerCS.instance.IsGrounded())
                {
                    TimeManager.instance.EnableFTUEEvent();
                    FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[4];
                    FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[5];
                    FTUEGUI.instance.Enable();
                    FTUEGUI.instance.StartCoroutine("WaitForCristal", true);
                    cristalTutoPushed = true;
                }
            }
            else if (nbWarps == 1 && !cristalTutoPushed)
            {
                // The second step waits until both first enemies are inactive.
                if(screenPos.x > 0.45f && screenPos.x < 0.55f && screenPos.y > 0 && screenPos.y < 1 && 
                    !FTUE.instance.firstEnemy[0].activeSelf && !FTUE.instance.firstEnemy[1].activeSelf)
                {

                    TimeManager.instance.EnableFTUEEvent();
                    FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[12];
                    FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[13];
                    FTUEGUI.instance.Enable();
                    FTUEGUI.instance.StartCoroutine("WaitForCristal", false);
                    cristalTutoPushed = true;
                }
            }

            #endregion

          
                #region spawnHUD
                if (hud == null)
                {
                    // The HUD spawns only within 5 units and once canPushHUD is set. It is
                    // destroyed on warp or on exit, which lets it spawn again.
                    if (Vector3.Distance(other.transform.position, transform.position) < 5 && canPushHUD)
                    {
                       
                        hud = Instantiate(cristalHUD, Vector3.one / 2, Quaternion.identity) as GameObject;
                        hud.GetComponent<CristalHUD>().canCharge = true;
                        // Before the first warp, child 0 is always hidden. After that, balance 1
                        // hides child 1, balance -1 hides child 0, and balance 0 shows both.
                        if (nbWarps == 0)
                        {
                            hud.transform.GetChild(0).gameObject.SetActive(false);
                        }
                        else
                        {
                            if (Balance.instance.balance == 1)
                            {
                                hud.transform.GetChild(1).gameObject.SetActive(false);
                            }
                            else if (Balance.instance.balance == -1)
                            {
                                hud.transform.GetChild(0).gameObject.SetActive(false);
                            }
                            else if (Balance.instance.balance == 0)
                            {
                                hud.transform.GetChild(0).gameObject.SetActive(true);
                                hud.transform.GetChild(1).gameObject.SetActive(true);
                            }
                        }
                      
                        
                    }
                }
                #endregion
                // && binds tighter than ||. A charge starts on a negative stick with balance -1, a
                // positive stick with balance 1, either direction with balance 0 after a warp, or
                // only a negative stick with balance 0 before any warp.
                if ((Input.GetAxis("Shot") < -0.05f && Balance.instance.balance == -1 || (Input.GetAxis("Shot") > 0.05f && Balance.instance.balance == 1) 
                    || (Input.GetAxis("Shot") < -0.05f || Input.GetAxis("Shot") > 0.05f) && Balance.instance.balance == 0 && nbWarps > 0
                    || (Input.GetAxis("Shot") < -0.05f && Balance.instance.balance == 0 && nbWarps == 0)))
                {

                    // The isCharging check keeps the speed from being multiplied by 5 again on
                    // every stay frame.
                    if (!isCharging && canCharge)
                    {
                        isCharging = true;
                        _scriptSFX.PlaySfxCrystalCharge();
                        cristalAnim.animation["Take 001"].speed *= 5;
                    }

                }
        }
    }
    #endregion   

    #region OntriggerExit // Despawn HUD si on quitte zone du cristal
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
           
            // Leaving the zone cancels the charge and stops the charge sound.
            if(hud != null)
                Destroy(hud);
            if(isCharging)
                _scriptSFX.StopSfxCrystal();
            isCharging = false;
			// The speed is restored even without a charge, because it then already equals the
			// original value.
			cristalAnim.animation["Take 001"].speed = originalAnimSpeed;
			
        }
    }
    #endregion
}
