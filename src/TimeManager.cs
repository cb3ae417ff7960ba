/*
 * Keeps three time scales, for the player, everything else and the camera. Each frame it publishes
 * Time.deltaTime multiplied by each scale; Unity's own Time.timeScale is never changed here.
 * Pause, FTUE events, bullet time and cinematics all work by setting these scales. The pause and
 * cinematic paths also show or hide HUD objects reached through other singletons.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TimeManager : MonoBehaviour
{
	public static TimeManager instance
	{ 
		get;
		set;
	}

	[HideInInspector]
	public float playerDeltaTime;
	[HideInInspector]
	public float otherDeltaTime;
	[HideInInspector]
	public float camDeltaTime;

	public float playerTimeScale = 1;
	public float otherTimeScale = 1;
	public float camTimeScale = 1;

	public float playerBulletTimeScale;
	public float otherBulletTimeScale;
	public float camBulletTimeScale;

	public bool inBulletTime;
	
	GameObject dashGaugeBG;
	
	public bool inCinematic;

	public bool gamePaused;
	public GameObject pauseGUI;
	MenuSounds _scriptSFXMenu;

	bool canPause = true;
	
	public GameObject playerBreath;
	public GameObject SSAOCamera;
	
	

	void Awake()
	{
		instance = this;
		// GameObject.Find only returns active objects, so gauge_BG must be active when Awake runs.
		dashGaugeBG = GameObject.Find("gauge_BG");
	}

	// Use this for initialization
	void Start ()
	{
		SSAOCamera.SetActive(false);
		
		// Takes the first Audio-tagged object carrying MenuSounds. With none, the chained
		// GetComponent throws on null.
		_scriptSFXMenu = GameObject.FindGameObjectsWithTag("Audio")
					  .Where(go => go.GetComponent<MenuSounds>() != null)
					  .FirstOrDefault().GetComponent<MenuSounds>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// These are computed before the pause input is handled, so a pause pressed this frame
		// zeroes the deltas from the next frame on.
		playerDeltaTime = Time.deltaTime * playerTimeScale;
		otherDeltaTime = Time.deltaTime * otherTimeScale;
		camDeltaTime = Time.deltaTime * camTimeScale;

		// Start toggles pause, but not during a camera cinematic or while an FTUE event has set
		// canPause to false.
		if( Input.GetButtonDown("Start") && PFA_CamControl3.instance.cameraCinematic == false && canPause )
		{
			if( gamePaused)
			{
				_scriptSFXMenu.PlaySfxSelect();	
				ResetGamePause();
			}
			else
			{
					_scriptSFXMenu.PlaySfxSelect();	
					ActivateGamePause();
			}
		}
			
	}
	
	void DisableAllAnimations()
	{
		Animation[] animations = FindObjectsOfType(typeof (Animation)) as Animation[];
		foreach (Animation animation in animations)
		{
			animation.enabled = false;	
		}
	}

	void EnableAllAnimations()
	{
		Animation[] animations = FindObjectsOfType(typeof (Animation)) as Animation[];
		foreach (Animation animation in animations)
		{
			animation.enabled = true;	
		}
	}

	/// <summary>
	/// Undoes ActivateGamePause. It sets all scales back to 1 rather than to any bullet-time values
	/// held before, turns SSAOCamera on and restarts the light bomb gauge's RefillSlot coroutine.
	/// </summary>
	public void ResetGamePause()
	{
		SSAOCamera.SetActive(true);

		playerTimeScale = 1;
		otherTimeScale = 1;
		camTimeScale = 1;

		pauseGUI.SetActive(false);
		gamePaused = false;

		LightBombGauge.instance.gameObject.SetActive(true);
		LightBombGauge.instance.StartCoroutine("RefillSlot");
		dashGaugeBG.SetActive(true);
		FTUEArrow.instance.gameObject.guiTexture.enabled = true;
		ObjectifsImgHolder.instance.gameObject.guiTexture.enabled = true;
		FTUEGUI.instance.rightGUI.guiTexture.enabled = true;
		FTUEGUI.instance.leftGUI.guiTexture.enabled = true;
	}

	public void ActivateGamePause()
	{
		SSAOCamera.SetActive(false);

		playerTimeScale = 0;
		otherTimeScale = 0;
		camTimeScale = 0;

		pauseGUI.SetActive(true);
		gamePaused = true;

		dashGaugeBG.SetActive(false);
		LightBombGauge.instance.gameObject.SetActive(false);
		FTUEArrow.instance.gameObject.guiTexture.enabled = false;
		ObjectifsImgHolder.instance.gameObject.guiTexture.enabled = false;
		FTUEGUI.instance.rightGUI.guiTexture.enabled = false;
		FTUEGUI.instance.leftGUI.guiTexture.enabled = false;
	}
	
	/// <summary>
	/// Freezes the game for an FTUE moment: scales go to 0, Animation components are turned off and
	/// Start input is ignored. gamePaused is set without showing the pause GUI, which also stops a
	/// running DoBulletTime from restoring the scales.
	/// </summary>
	public void EnableFTUEEvent()
	{
		playerTimeScale = 0;
		otherTimeScale = 0;
		camTimeScale = 0;
		DisableAllAnimations();
		canPause = false;
		gamePaused = true;
	}
	
	public void DisableFTUEEvent()
	{
		playerTimeScale = 1;
		otherTimeScale = 1;
		camTimeScale = 1;
		EnableAllAnimations();
		canPause = true;
		gamePaused = false;
	}

	
	public void DoFTUEBulletTime(float player, float other, float camera)
	{
		inBulletTime = true;
		playerTimeScale = player;
		otherTimeScale = other;
		camTimeScale = camera;
	}
	
	/// <summary>
	/// Restores all three scales to 1 after duration, unless the game is paused then (resuming
	/// restores them). WaitForSeconds follows Time.timeScale, not these scales. Leaves inBulletTime
	/// unchanged.
	/// </summary>
	public IEnumerator DoBulletTime(float duration)
	{
		playerTimeScale = playerBulletTimeScale;
		otherTimeScale = otherBulletTimeScale;
		camTimeScale = camBulletTimeScale;

		yield return  new WaitForSeconds(duration);

		if(gamePaused)
			yield break;
		playerTimeScale = 1;
		otherTimeScale = 1;
		camTimeScale = 1;
	}

	public void DoBulletTime(bool applyOnPlayerTimeScale)
	{
		// Only this overload and DoFTUEBulletTime set inBulletTime. With applyOnPlayerTimeScale
		// false, the player keeps its current scale while the rest slow down.
		inBulletTime = true;

		if(applyOnPlayerTimeScale)
		{
			playerTimeScale = playerBulletTimeScale;
		}
		otherTimeScale = otherBulletTimeScale;
		camTimeScale = camBulletTimeScale;
	}

	public void StopBulletTime()
	{
		playerTimeScale = 1;

		// While the FTUEGUI component is enabled, otherTimeScale keeps its slowed value; player
		// and camera still return to 1.
		if(!FTUEGUI.instance.enabled)
			otherTimeScale = 1;

		camTimeScale = 1;
		inBulletTime = false;
	}

	public void DoCinematic()
	{
		// Freezes all three scales, sets the camera's cinematic flag, disables ViseurPlacement,
		// hides playerBreath and the gauges, and blocks light bomb shooting. StopCinematic
		// reverses each step.
		inCinematic = true;
		
		playerBreath.SetActive(false);
		PFA_CamControl3.instance.cameraCinematic = true;
		ViseurPlacement.instance.Disable();
		
		playerTimeScale = 0;
		otherTimeScale = 0;
		camTimeScale = 0;
		
		LightBombGauge.instance.gameObject.SetActive(false);
		dashGaugeBG.SetActive(false);
		
		lightBombManager.instance.canShootLightBomb = false;
	}

	public void StopCinematic()
	{
		SSAOCamera.SetActive(true);
		
		inCinematic = false;
		
		playerBreath.SetActive(true);
		PFA_CamControl3.instance.cameraCinematic = false;
		playerTimeScale = 1;
		otherTimeScale = 1;
		camTimeScale = 1;
		dashGaugeBG.SetActive(true);
		
		LightBombGauge.instance.gameObject.SetActive(true);
		
		lightBombManager.instance.canShootLightBomb = true;
		LightBombGauge.instance.StartCoroutine("RefillSlot");
		
		ViseurPlacement.instance.ResetViseur();
	}
}
