using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// Singleton that puts the player, crystal, balance, gauges, sound and camera back after a death.
/// </summary>
public class PlayerRespawn : MonoBehaviour
{
    public static PlayerRespawn instance;

    public Vector3 respawnPosition;
    public int altarIndex;
    public Vector3 respawnExitCaveBot;
    public Vector3 respawnExitCaveTop;
    #region Audio
    private SFXPlayerLightAOE _scriptSfxLightAoe;
    private SfxPlayerDash _scripSfxDash;
    #endregion

    private void Awake()
    {
        // Other scripts reach this through instance; the last one to wake wins.
        instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        #region Audio
        _scriptSfxLightAoe = GameObject.FindGameObjectsWithTag("AUDIO_PlayerPowers").Where(go => go.GetComponent<SFXPlayerLightAOE>() != null).FirstOrDefault().GetComponent<SFXPlayerLightAOE>();
        _scripSfxDash = GameObject.FindGameObjectsWithTag("AUDIO_PlayerPowers").Where(go => go.GetComponent<SfxPlayerDash>() != null).FirstOrDefault().GetComponent<SfxPlayerDash>();
        #endregion

        // The starting position is the altar 0 respawn point until changed.
        respawnPosition = transform.position;
        altarIndex = 0;
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Order matters: the screen fades and cinematic time starts before anything moves, and control
    /// comes back only after the 3 second wait.
    /// </summary>
    IEnumerator Respawn()
    {
        // Black Screen
        PFA_CamControl3.instance.StartCoroutine("CameraFade");

        // Cinematic Time
        TimeManager.instance.DoCinematic();
        // Altar 0 puts the crystal on warp spot 0 with no warps done.
        if (altarIndex == 0)
        {
            // Cristal Respawn to 0
            ReplaceCristal(true, false, 0, 0);

            // Balance is reset
            Balance.instance.balance = 0;
            Balance.instance.ActivateDarkFx(false, 1f);
            Balance.instance.ActivateLightFx(false, 1f);

            // Night to Day if needed
            if (GameAmbiance.instance.sky == GameAmbiance.skyStates.Night)
            {
                DNManager.instance.ActivateTransition();
            }

            // Player position
            transform.position = respawnPosition;
        }
        else if (altarIndex == 1)
        {
            // If we are on the first cave map
            if (FightMusicPlayer.instance.whereIam == "cave")
            {
                // Cristal Respawn to 3
                ReplaceCristal(true, false, 3, 3);

                // Balance is reset
                Balance.instance.balance = 0;
                Balance.instance.ActivateDarkFx(false, 1f);
                Balance.instance.ActivateLightFx(false, 1f);

                // Night to Day if needed
                if (GameAmbiance.instance.sky == GameAmbiance.skyStates.Night)
                {
                    DNManager.instance.ActivateTransition();
                }

                // Player position
                transform.position = respawnPosition;
            }

            // If we are on the second cave map
            else if (FightMusicPlayer.instance.whereIam == "LD3")
            {
                // Si le crystal est depuis la partie bas
                if (Balance.instance.balance == 1)
                {
                    Cristal.instance.CustomWarp(false);
                    transform.position = respawnExitCaveBot;
                }
                // Si le crystal est depuis la partie haute
                else if (Balance.instance.balance == -1)
                {
                    Cristal.instance.CustomWarp(true);
                    transform.position = respawnExitCaveTop;
                }
            }
        }

        // Player life and Dash Gauges back to full
        lifeGauje.instance.hp = 100;
        // Only way to refill dash time
        Dash.instance.t = Dash.instance.currentDashDuration;
        // Fills the LightBombGauge an the consomation
        LightBombGauge.instance.RefillAll();

        #region Audio
        PlayerDarkAttack_QTE.instance.StopSfxDarkAttack();
        _scriptSfxLightAoe.StopSfxLightAoe();

        // The dash sound is stopped only if a dash was running.
        if (Dash.instance.isDashing)
            _scripSfxDash.StopSfxDash();
        #endregion

        // Start the intro FTUE
        IntroductionFTUE.instance.inIntro = true;

        // End Cinematic Time
        yield return new WaitForSeconds(3);
        TimeManager.instance.StopCinematic();

        // Camera focus back on the player / Rotation back possible
        PFA_CamControl3.instance.target = null;
        // The camera target is cleared so the camera follows the player again.
        PFA_CamControl3.instance.playerCanRotate = true;
        PFA_CamControl3.instance.SetNewOrientation(0, 10, transform.position);
    }

    /// <summary>
    /// warpSpot must be a valid index into cristalWarps. The crystal is placed 1.5 units above that
    /// warp point.
    /// </summary>
    void ReplaceCristal(bool empty, bool dark, int warpSpot, int nbWarps)
    {
        Cristal.instance.isEmpty = empty;
        Cristal.instance.isDark = dark;
        Cristal.instance.gameObject.transform.position = Cristal.instance.cristalWarps[warpSpot].transform.position + Vector3.up * 1.5f;
        Cristal.instance.nbWarps = nbWarps;
    }
}
