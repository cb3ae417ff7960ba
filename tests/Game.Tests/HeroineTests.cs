using UnityEngine;
using Xunit;

public class HeroineTests
{
	// Loads "Main" with the intro skipped, so the heroine is under control from the first frame.
	static GameObject Play (Vector3 start = default(Vector3), string yAxis = "false")
	{
		GameObject player = Playing.Main(false, yAxis);
		player.transform.position = start;
		Host.Step();
		return player;
	}

	// One step of a menu's stick, once its scroll timer has run out.
	static void Stick (string axis, float value)
	{
		Host.Run(0.25f);
		Host.SetAxis(axis, value);
		Host.Step();
		Host.SetAxis(axis, 0f);
	}

	[Fact]
	public void Job07_StickMovesHerRelativeToTheCamera_SpeedsFlagsClipsAndFootstepSurface ()
	{
		GameObject player = Play(new Vector3(0f, 2f, 0f));
		Animation anim = GameObject.Find("Player/Arthya").animation;
		StateManager states = player.GetComponent<StateManager>();
		Host.Run(1f);
		Assert.InRange(player.transform.position.y, -0.05f, 0.05f);
		Assert.True(anim.IsPlaying("Arthya_idle"));
		// Tilted where she stands, she stays grounded: the controller's capsule stays upright.
		player.transform.rotation = Quaternion.Euler(-30f, 0f, 0f);
		Host.Step();
		Assert.True(ThirdPersonControllerCS.instance.IsGrounded());

		// The camera looks along +z: a light push walks her that way, onto the snow on her way.
		Host.SetAxis("Vertical", 0.75f);
		Host.Run(2.5f);
		ThirdPersonControllerCS controller = player.GetComponent<ThirdPersonControllerCS>();
		Assert.InRange(controller.moveSpeed, 1.45f, 1.51f);
		Assert.True(player.transform.position.z > 3f);
		Assert.InRange(player.transform.position.x, -0.05f, 0.05f);
		Assert.True(states.isWalking && !states.isRunning);
		Assert.True(anim.IsPlaying("Arthya_walk_event"));
		PlayerFootsteps steps = Object.FindObjectOfType<PlayerFootsteps>();
		Assert.Equal(PlayerFootsteps.GroundSurface.Snow, steps.groundSurface);
		Assert.StartsWith("WalkSnow", steps.walkSource.lastPlayedOneShot.name);

		// Past trotAfterSeconds of walking she trots, off the snow and onto the ice; a full push runs her off it onto dirt.
		Host.Run(3.5f);
		Assert.InRange(controller.moveSpeed, 2.9f, 3.01f);
		Assert.Equal(PlayerFootsteps.GroundSurface.Ice, steps.groundSurface);
		Assert.StartsWith("WalkIce", steps.walkSource.lastPlayedOneShot.name);
		Host.SetAxis("Vertical", 0f);
		Host.SetAxis("Horizontal", 1f);
		Host.Run(1.5f);
		Assert.InRange(controller.moveSpeed, 5.8f, 6.01f);
		Assert.True(player.transform.position.x > 3f);
		Assert.True(states.isRunning && !states.isWalking);
		Assert.True(anim.IsPlaying("Arthya_runV2_event"));
		Assert.StartsWith("RunDirt", steps.runSource.lastPlayedOneShot.name);

		// The stick reversed at a run: she turns round on the ground.
		Host.SetAxis("Horizontal", -1f);
		Host.Run(0.2f);
		Assert.InRange(player.transform.position.y, -0.05f, 0.05f);
		Host.Run(0.3f);
		Assert.True(player.transform.forward.x < -0.99f);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	[Fact]
	public void Job08_RightStickOrbits_YInversion_R3Recentres_WallPullsIn_TargetLocks ()
	{
		// Away from the crystal, the tutorial over and the balance at 1 from the start, for the mono stun that locks the camera.
		GameObject player = Playing.Main(true, "true");
		Object.FindObjectOfType<Balance>().balance = 1;
		player.transform.position = new Vector3(-20f, 0f, -20f);
		Host.Step();
		PFA_CamControl3 cam = Camera.main.GetComponent<PFA_CamControl3>();
		Assert.True(cam.isAxeYInvert);
		Host.Run(0.5f);
		float far = Vector3.Distance(cam.transform.position, player.transform.position);

		Host.SetAxis("HorizontalLook", 1f);
		Host.SetAxis("VerticalLook", 0.5f);
		Host.Run(0.5f);
		Host.SetAxis("HorizontalLook", 0f);
		Host.SetAxis("VerticalLook", 0f);
		Assert.InRange(cam.angleH, 80f, 100f);
		Assert.True(cam.angleV < 0f);
		Assert.Equal(cam.angleH, cam.transform.eulerAngles.y, 1);
		Playing.Press("Select");
		Assert.False(cam.isAxeYInvert);

		Playing.Press("R3");
		Host.Run(1f);
		Assert.Equal(0f, cam.angleH, 1);
		Assert.Equal(4.6f, cam.angleV, 1);

		GameObject wall = new GameObject("Wall");
		wall.transform.position = player.transform.position - Camera.main.transform.forward * 1.5f;
		wall.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 0.2f);
		Host.Run(0.5f);
		Assert.True(Vector3.Distance(cam.transform.position, player.transform.position) < far - 0.5f);
		Object.Destroy(wall);

		// L1 on the enemy she aims at stuns it and locks the camera on it: stepping aside, she keeps facing it.
		GameObject enemy = Playing.Face("EnemyCac", 7f);
		Host.SetButton("L1", true);
		Host.SetAxis("Horizontal", 1f);
		Host.Run(1f);
		Assert.Same(enemy.transform, cam.target);
		Assert.False(cam.playerCanRotate);
		Assert.True(player.transform.position.x > enemy.transform.position.x + 1f);
		Assert.True(Vector3.Dot(player.transform.forward, (enemy.transform.position - player.transform.position).normalized) > 0.99f);
		Assert.True(Vector3.Dot(cam.transform.forward, (enemy.transform.position - cam.transform.position).normalized) > 0.99f);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	[Fact]
	public void Job09_StartPausesAndTheMenuResumesOpensSettingsOrQuits ()
	{
		Play();
		TimeManager time = TimeManager.instance;
		// Its texts set off to the left, the pause menu slides them in as it shows, and still takes input.
		Transform texts = time.pauseGUI.transform.Find("Pause/PauseTexts");
		texts.position = new Vector3(-0.5f, 0f, 0f);
		Playing.Press("Start");
		Host.Run(1.5f);
		Assert.Equal(0f, texts.position.x, 1);
		Assert.True(time.gamePaused);
		Assert.Equal(0f, time.playerTimeScale);
		Assert.True(GameObject.Find("PauseMenu").activeSelf);
		Assert.False(LightBombGauge.instance.gameObject.activeSelf);
		Assert.Null(GameObject.Find("gauge_BG"));
		Playing.Press("A");
		Assert.False(time.gamePaused);
		Assert.Equal(1f, time.camTimeScale);
		Assert.Null(GameObject.Find("PauseMenu"));
		Assert.True(GameObject.Find("gauge_BG").activeSelf);

		Playing.Press("Start");
		Stick("Vertical", -1f);
		Assert.Equal(1, GameObject.Find("PauseMenu/Pause").GetComponent<PauseIngame>().menuItem);
		Playing.Press("A");
		Assert.NotNull(GameObject.Find("PauseMenu/OptionsInGame"));
		Assert.Null(GameObject.Find("PauseMenu/Pause"));
		Playing.Press("B");
		PauseIngame pause = GameObject.Find("PauseMenu/Pause").GetComponent<PauseIngame>();
		Stick("Vertical", -1f);
		Assert.Equal(2, pause.menuItem);
		Playing.Press("A");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Job10_InGameOptionsInvertTheCameraAndSwapTheTextureSets ()
	{
		Play();
		Playing.Press("Start");
		Stick("Vertical", -1f);
		Playing.Press("A");
		OptionsInGame options = Object.FindObjectOfType<OptionsInGame>();
		Assert.Equal("Reprendre", options.newGame.text);
		Stick("Vertical", -1f);
		Stick("Vertical", -1f);
		Assert.Equal(2, options.menuItem);
		Stick("Horizontal", 1f);
		Assert.Equal("Oui", options.yGUI.text);
		Assert.False(PFA_CamControl3.instance.isAxeYInvert);

		Stick("Vertical", -1f);
		Stick("Horizontal", -1f);
		Assert.Equal("English", options.language.text);
		Assert.Equal("Continue", options.newGame.text);
		Assert.Equal("DialEN0", DialoguesHolder.instance.FTUEDialBox[0].name);
		Assert.Equal("ObjectifEN0", ObjectifsImgHolder.instance.objectifs[0].name);
		Assert.Equal("PopupEN0", Object.FindObjectOfType<FTUEImgHolder>().tutoPopUps[0].name);
		Assert.Equal("IntroEN0", DialoguesHolder.instance.IntroDialBox[0].name);

		Playing.Press("A");
		Assert.True(PFA_CamControl3.instance.isAxeYInvert);
		Assert.Equal("true", PlayerPrefs.GetString("YAxis"));
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Playing.Press("B");
		Assert.NotNull(GameObject.Find("PauseMenu/Pause"));
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	// A Y inversion saved before the game (in the main menu's options) shows in the settings row.
	[Fact]
	public void TheSettingsRowShowsTheYInversionSavedBeforeTheGame ()
	{
		Play(Vector3.zero, "true");
		Playing.Press("Start");
		Stick("Vertical", -1f);
		Playing.Press("A");
		Assert.True(PFA_CamControl3.instance.isAxeYInvert);
		Assert.Equal("Oui", Object.FindObjectOfType<OptionsInGame>().yGUI.text);
	}

	[Fact]
	public void Job11_HitsHurtSoundAndFlash_HpRegenerates_DeathRespawnsHerAtFullHp ()
	{
		// She runs west into the light barrage: its trigger hurts her.
		GameObject player = Play();
		lifeGauje life = player.GetComponent<lifeGauje>();
		GUITexture overlay = GameObject.Find("DamagesGUI").guiTexture;
		Host.SetAxis("Horizontal", -1f);
		for (int i = 0; i < 180 && life.hp == 100f; i++)
			Host.Step();
		Host.SetAxis("Horizontal", 0f);
		Assert.InRange(life.hp, 90f, 90.2f);
		Assert.True(GameObject.Find("Player/AUDIO_Hit").GetComponent<SfxplayerHitCac>().sourceImpact.isPlaying);
		Host.Run(0.1f);
		Assert.True(overlay.color.a > 0.2f);
		Host.Run(1f);
		Assert.InRange(life.hp, 95f, 96f);
		Host.Run(1f);
		Assert.Equal(0f, overlay.color.a);

		// Into it again and again, she falls to 0 hp.
		Balance.instance.balance = 1;
		for (int i = 0; i < 60 && !TimeManager.instance.inCinematic; i++)
		{
			player.transform.position = new Vector3(i % 2 == 0 ? -6f : -3f, 0f, 0f);
			Host.Step();
		}
		Assert.True(TimeManager.instance.inCinematic);
		Assert.True(GameObject.Find("iTween Camera Fade").guiTexture.color.a > 0.5f);
		Host.Run(3.2f);
		Assert.False(TimeManager.instance.inCinematic);
		Assert.Equal(100f, life.hp);
		Assert.Equal(0, Balance.instance.balance);
		Assert.Equal(3, LightBombGauge.instance.currentSlot);
		Assert.True(Vector3.Distance(Vector3.zero, player.transform.position) < 0.5f);
	}

	[Fact]
	public void Job12_FallZonePutsHerBackAtTheLastCheckpointWithDamageAndFade ()
	{
		// On her way out of the start she runs through the next checkpoint.
		GameObject player = Play(new Vector3(0f, 0f, 16f));
		Host.SetAxis("Vertical", 1f);
		Host.Run(1f);
		Host.SetAxis("Vertical", 0f);
		GameObject checkpoint = GameObject.Find("Respawn2");
		Assert.Same(checkpoint, ThirdPersonControllerCS.instance.lastRespawnPoint);
		player.transform.position = new Vector3(5f, -20f, 5f);
		Host.Step();
		Assert.True(Vector3.Distance(checkpoint.transform.position, player.transform.position) < 0.3f);
		Assert.InRange(player.GetComponent<lifeGauje>().hp, 79f, 81f);
		Assert.True(GameObject.Find("iTween Camera Fade").guiTexture.color.a > 0.8f);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	[Fact]
	public void HpIsClampedTo0To100AndDeathRestoresItBeforeTheRespawnWait ()
	{
		GameObject player = Play();
		lifeGauje life = player.GetComponent<lifeGauje>();
		life.hp = 130f;
		Host.Step();
		Assert.Equal(100f, life.hp);
		life.hp = -5f;
		Host.Step();
		Assert.InRange(life.hp, 0f, 0.1f);
		life.TakeDammage(150f, false, false, null);
		Assert.Equal(100f, life.hp);
		Assert.True(TimeManager.instance.inCinematic);
	}

	[Fact]
	public void DoesNotMoveWhilePausedAndStrafesWithTheShotAtTheMatchingBalance ()
	{
		GameObject player = Play();
		Playing.Press("Start");
		Host.SetAxis("Horizontal", 1f);
		Host.Run(0.5f);
		Assert.True(player.transform.position.magnitude < 0.01f);
		Playing.Press("Start");
		Balance.instance.balance = -1;
		Host.SetAxis("Shot", 1f);
		Host.Run(0.5f);
		ThirdPersonControllerCS controller = player.GetComponent<ThirdPersonControllerCS>();
		Assert.True(controller.isStrafing);
		Assert.InRange(player.transform.eulerAngles.y, -1f, 1f);
	}
}
