/*
 * Builds the Main scene's core: managers, ground, the heroine with her controller, powers, model,
 * clips and sounds, the camera, the HUD, the pause and options menus, checkpoints and footstep
 * surfaces. MainScene creates these, then calls MainPowers, MainEnemies, MainStory and MainSound.
 * Only after those calls does it link the core to objects they made, found by type. Some fields
 * are filled after later objects exist: time's SSAO camera and breath, and ShootManager's enemy
 * HUD. The small overloads here wrap Sound, Event and GuiTexture with an extra setting.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes count clips named name plus index, each 0.4 s long. Sounds("CacCall") gives "CacCall0"
	/// and "CacCall1".
	/// </summary>
	static AudioClip[] Sounds (string name, int count = 2)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = Sound(name + i, 0.4f);
		return clips;
	}

	/// <summary>
	/// Adds an int argument to the event. The footstep events pass 0 and 1 at the two steps of each
	/// clip cycle.
	/// </summary>
	static AnimationEvent Event (string function, float time, int arg)
	{
		AnimationEvent e = Event(function, time);
		e.intParameter = arg;
		return e;
	}

	static GUITexture GuiTexture (string name, GameObject parent, Rect inset)
	{
		// The two-argument GuiTexture builds the texture, and this overload then places it by
		// pixelInset.
		GUITexture g = GuiTexture(name, parent);
		g.pixelInset = inset;
		return g;
	}

	// ---- 3: Main (core: managers, heroine, camera, HUD, pause, checkpoints) ----

	static void MainScene ()
	{
		// Managers
		GameObject managers = Obj("Managers");
		// Three bullet-time scales: 0.2 for the player, 0.1 for others and 0.5 for the camera. The
		// SSAO camera and breath are set once they exist.
		TimeManager time = Add<TimeManager>(managers, t => { t.playerBulletTimeScale = 0.2f; t.otherBulletTimeScale = 0.1f; t.camBulletTimeScale = 0.5f; });
		Add<GameManager>(managers);
		Add<Balance>(managers, b =>
		{
			b.statesFX = new[] { Obj("FX_Light", managers), Obj("FX_Dark", managers) };
			// Both materials are built with no shader and carry only their names.
			b._matLight = new Material((Shader)null) { name = "ArthyaLight" };
			b._matDark = new Material((Shader)null) { name = "ArthyaDark" };
		});
		Add<VibrationManager>(managers);
		// Pools 10 "DashClone" copies up front and may make more.
		Add<ObjectPool>(managers, p => { p.objectToPool = Host.Prefab("DashClone"); p.poolAmount = 10; p.canGrow = true; });

		GameObject menuSounds = Obj("MenuSounds", "Audio");
		Add<MenuSounds>(menuSounds, m =>
		{
			m.sourceMusic = Audio(menuSounds); m.musicFadeOutSpeed = 1f;
			m.sourceHighlight = Audio(menuSounds); m.assetsHighlight = Sounds("Highlight");
			m.sourceSelect = Audio(menuSounds); m.assetsSelect = Sounds("Select");
			m.sourceReturn = Audio(menuSounds); m.assetsReturn = Sounds("Return");
			m.sourceJauge = Audio(menuSounds); m.assetsJauge = Sounds("Jauge");
			m.sourceGameStart = Audio(menuSounds, Sound("GameStart", 2f));
		});

		// A 400×1×400 box centred at y -0.5 puts the walking surface at y 0. Its LD layer is in
		// the dash and light-bomb masks.
		GameObject ground = Obj("Ground", null, new Vector3(0f, -0.5f, 0f));
		ground.layer = LayerMask.NameToLayer("LD");
		Add<BoxCollider>(ground, c => c.size = new Vector3(400f, 1f, 400f));

		// The heroine
		GameObject player = Obj("Player", "Player");
		player.layer = LayerMask.NameToLayer("Player");
		// Centre 1 with height 2 puts the capsule from the feet at the root to 2 above.
		Add<CharacterController>(player, c => { c.center = new Vector3(0f, 1f, 0f); c.height = 2f; c.radius = 0.4f; });
		ThirdPersonControllerCS controller = Add<ThirdPersonControllerCS>(player);
		StateManager states = Add<StateManager>(player);
		Add<lifeGauje>(player, l => l.regenSpeed = 5f);
		Add<PlayerRespawn>(player);
		Audio(player);
		GameObject arthya = Obj("Arthya", player);
		// The aim marker. ShootManager and lightBombManager use it, and MainEnemies finds it by
		// this exact name, so renaming it breaks the spawner.
		GameObject marker = Obj("New Game Object", player);
		GameObject dashFX = Obj("DashFX", player);
		GameObject lightShot = Obj("LightShot", player);
		controller.snow = Obj("Snow", player);
		GameObject breath = Obj("PlayerBreath", player);
		// A mask of Default and LD, shared by the dash and the light bomb so both stop at level
		// geometry and the ground.
		int ld = LayerMask.GetMask("Default", "LD");
		Add<Dash>(player, d =>
		{
			d.LDMask = ld; d.dashFX = dashFX; d.dashColliders = Obj("DashColliders", player);
			// Two dash distances pair with two durations by index: 10 units in 1.5 s and 15 units
			// in 1 s.
			d.dashDistances = new[] { 10f, 15f }; d.dashSpeed = 20f;
			d.dashDuration = new[] { 1.5f, 1f }; d.currentDashDuration = 1f; d.coolDownDuration = 0.5f;
		});
		Add<ShootManager>(player, s =>
		{
			s.lightShot = lightShot; s.feedbackRaycast = marker; s.darkShotSpawn = Obj("DarkShotSpawn", player);
			s.lightShotSpawn = Obj("LightShotSpawn", player);
			s.damageDarkPerTick = 20f; s.damageDarkFinal = 30f; s.canUseAttack = true; s.canUseDarkPower = true;
			s.darkAttackMinDist = 8f;
		});
		// The light bomb has a 1 s cooldown and casts against the same LD mask through the marker.
		Add<lightBombManager>(player, l => { l.feedBackRaycast = marker; l.LDMask = ld; l.RangesOfEffect = new Vector3(8f, 5f, 30f); l.lightBombCD = 1f; });

		// Model, clips and footstep events
		Animation anim = Add<Animation>(arthya);
		PersoAnimManager animManager = Add<PersoAnimManager>(arthya, a =>
		{
			a.stateMan = states;
			// The loop helper makes a looping clip and registers it on the heroine's Animation in
			// one step.
			Func<string, float, AnimationClip> loop = (n, l) => { AnimationClip c = Clip(n, l); c.wrapMode = WrapMode.Loop; anim.AddClip(c, n); return c; };
			a.idle = loop("Arthya_idle", 2f);
			a.walking = Clip("Arthya_walk_event", 1f, Event("PlaySfxFootStep", 0.25f, 0), Event("PlaySfxFootStep", 0.75f, 1));
			// Walk and run carry footstep events, so they are built with Clip and then made
			// looping and registered by hand.
			a.walking.wrapMode = WrapMode.Loop; anim.AddClip(a.walking, a.walking.name);
			a.run = Clip("Arthya_runV2_event", 0.6f, Event("PlaySfxRunFootStep", 0.15f, 0), Event("PlaySfxRunFootStep", 0.45f, 1));
			a.run.wrapMode = WrapMode.Loop; anim.AddClip(a.run, a.run.name);
			// StopAnimRaising fires at 1.9 s of the 2 s raise clip, just before it ends.
			a.raise = Clip("Arthya_raise", 2f, Event("StopAnimRaising", 1.9f)); anim.AddClip(a.raise, a.raise.name);
			a.falling = loop("Arthya_fall", 1f);
			a.idleFight = loop("Arthya_idleFight", 1f);
			a.idleATKLeft = loop("Arthya_idleATKLeft", 1f);
			a.idleATKRight = loop("Arthya_idleATKRight", 1f);
			a.runATKLeft = loop("Arthya_runATKLeft", 1f);
			a.runATKRight = loop("Arthya_runATKRight", 1f);
			a.lockIdle = loop("Arthya_lockIdle", 1f);
			a.lockATK = loop("Arthya_lockATK", 1f);
			a.lockGoingLeft = loop("Arthya_lockLeft", 1f);
			a.lockGoingLeftATK = loop("Arthya_lockLeftATK", 1f);
			a.lockGoingRight = loop("Arthya_lockRight", 1f);
			a.lockGoingRightATK = loop("Arthya_lockRightATK", 1f);
			a.lockGoingBack = loop("Arthya_lockBack", 1f);
			a.lockGoingBackATK = loop("Arthya_lockBackATK", 1f);
			a.goingLeftRightATK = loop("Arthya_leftRightATK", 1f);
			a.goingRightRightATK = loop("Arthya_rightRightATK", 1f);
			a.goingFrontBehindRightATK = loop("Arthya_frontRightATK", 1f);
			anim.clip = a.idle;
		});
		Add<AnimEvents>(arthya, e =>
		{
			e.Feet = new[] { Obj("Foot_L", arthya).transform, Obj("Foot_R", arthya).transform };
			// Both footprint prefabs carry an EasyDecal. The right one goes to DecalPrefab_A and
			// the left one to Footprint_L.
			e.DecalPrefab_A = Host.Prefab("Footprint_R", typeof(ch.sycoforge.Decal.EasyDecal)).GetComponent<ch.sycoforge.Decal.EasyDecal>();
			e.Footprint_L = Host.Prefab("Footprint_L", typeof(ch.sycoforge.Decal.EasyDecal)).GetComponent<ch.sycoforge.Decal.EasyDecal>();
		});
		GameObject rune = Obj("Rune", player);
		Add<Renderer>(rune);
		Add<RuneHandler>(rune);

		// The heroine's sounds
		GameObject steps = Obj("AUDIO_Footsteps", "AUDIO_Player", player);
		Add<PlayerFootsteps>(steps, f =>
		{
			f.walkSource = Audio(steps); f.runSource = Audio(steps); f.clothesSource = Audio(steps);
			f.fsWalkDirt = Sounds("WalkDirt"); f.fsRunDirt = Sounds("RunDirt"); f.fsWalkIce = Sounds("WalkIce"); f.fsRunIce = Sounds("RunIce");
			f.fsWalkSnow = Sounds("WalkSnow"); f.fsRunSnow = Sounds("RunSnow"); f.fsWalkStone = Sounds("WalkStone"); f.fsRunStone = Sounds("RunStone");
			f.fsClothes = Sounds("Clothes");
		});
		GameObject hit = Obj("AUDIO_Hit", "AUDIO_Player", player);
		Add<SfxplayerHitCac>(hit, h =>
		{
			h.sourceImpact = Audio(hit); h.impactAssets = Sounds("HitImpact");
			h.sourceBones = Audio(hit); h.bonesAssets = Sounds("HitBones");
			h.sourceBlood = Audio(hit); h.bloodAssets = Sounds("HitBlood");
		});
		GameObject dashSfx = Obj("AUDIO_Dash", "AUDIO_PlayerPowers", player);
		Add<SfxPlayerDash>(dashSfx, s =>
		{
			// The dash loop source takes its clip and two extra settings from Audio. The fade
			// fields then move it to volume 1 at speed 5 in and out.
			s.dashLoopSource = Audio(dashSfx, Sound("DashLoop", 2f), true, 0f); s.dashLoopTargetVolume = 1f; s.dashLoopFadeInSpeed = 5f; s.dashLoopFadeOutSpeed = 5f;
			s.dashStartSource = Audio(dashSfx); s.dashStartAssets = Sounds("DashStart"); s.dashReleaseSource = Audio(dashSfx); s.dashReleaseAssets = Sounds("DashRelease");
		});
		GameObject aoe = Obj("AUDIO_LightAOE", "AUDIO_PlayerPowers", player);
		Audio(aoe, Sound("LightAOE", 2f), true, 0f);
		Add<SFXPlayerLightAOE>(aoe, s => { s.tagetVolume = 1f; s.fadeInSpeed = 5f; s.fadeOutSpeed = 5f; });
		GameObject stun = Obj("AUDIO_DarkStun", "AUDIO_PlayerPowers", player);
		Add<SfxPlayerDarkStun>(stun, s =>
		{
			s.darkStunLoopSource = Audio(stun, Sound("DarkStunLoop", 2f), true); s.darkStunLoopFadeInTime = 0.5f; s.darkStunLoopFadeOutTime = 0.5f;
			s.darkStunEventSource = Audio(stun); s.darkStunStart = Sounds("DarkStunStart"); s.darkStunReleaseSoft = Sounds("DarkStunSoft"); s.darkStunReleaseHard = Sounds("DarkStunHard");
		});
		GameObject darkAttack = Obj("AUDIO_DarkAttack", player);
		Add<PlayerDarkAttack_QTE>(darkAttack, q =>
		{
			q.loopSource = Audio(darkAttack, Sound("DarkAttackLoop", 2f), true); q.fadeInTime = 0.5f; q.fadeOutTime = 0.5f;
			q.qteSource = Audio(darkAttack); q.qteClips = Sounds("DarkQte");
		});

		// The camera
		GameObject camera = Obj("Main Camera", "MainCamera", null, new Vector3(0f, 2f, -4f));
		Add<Camera>(camera);
		Add<PFA_CamControl3>(camera, c =>
		{
			c.player = player.transform;
			// Each state has its own offset. Dashing pulls back furthest, to -5, and neutral sits
			// closest, at -3.4.
			c.CamOffsetDashing = new Vector3(0f, 0.5f, -5f); c.CamOffsetRunning = new Vector3(0f, 0.7f, -3.8f);
			c.CamOffsetOmbre = new Vector3(0f, 0.7f, -3.6f); c.CamOffsetLumiere = new Vector3(0f, 0.7f, -3.6f); c.CamOffsetNeutre = new Vector3(0f, 0.7f, -3.4f);
			c.horizontalAimingSpeed = 180f; c.verticalAimingSpeed = 90f;
		});
		Add<CameraEffects>(camera);
		Add<BlurEffect>(camera);
		GameObject ssao = Obj("SSAO Camera", camera);
		Add<Camera>(ssao);
		Add<SSAOEffect>(ssao);
		// TimeManager was added before the camera and breath existed, so its fields are filled
		// here.
		time.SSAOCamera = ssao;
		time.playerBreath = breath;

		// HUD
		GuiTexture("gauge_BG", null, new Rect(20f, 20f, 200f, 20f));
		Add<DamagesGUI>(GuiTexture("DamagesGUI").gameObject, d => { d.fadeSpeed = 4f; d.maxOpacity = 0.5f; });
		GameObject dashGauge = Obj("DashGauge");
		Add<DashGauge>(dashGauge, d =>
		{
			d.hpGauje = GuiTexture("DashGauge_Fill", dashGauge, new Rect(20f, 20f, 200f, 20f));
			d.hpGaujeBackground = GuiTexture("DashGauge_BG", dashGauge, new Rect(20f, 20f, 200f, 20f));
		});
		Add<LightBombGauge>(GuiTexture("LightBombGauge").gameObject, l => { l.refillSpeed = 20f; l.consumeSpeedDark = 50f; l.consumeSpeedNeutral = 50f; });
		GameObject super = GuiTexture("SuperPouvoirGauje").gameObject;
		Add<SuperPouvoirGauje>(super, s =>
		{
			GuiTexture("SpuerPouvoir", super);
			s.hpGauje = GuiTexture("SP_Fill", super, new Rect(0f, 0f, 200f, 20f));
			s.hpGaujeBackground = GuiTexture("SP_BG", super, new Rect(0f, 0f, 200f, 20f));
			s.btnB = Host.Prefab("BtnB", typeof(GUITexture));
			s.bulletTimeDuration = 5f; s.limitValueForRefill = 30f; s.refillSpeed = 2f; s.dashCost = 10f; s.lightBombCost = 10f;
		});
		Add<ViseurPlacement>(GuiTexture("Viseur").gameObject, v => v.viseurs = Texs("Viseur", 2));
		GameObject enemyLife = Obj("EnemyLifeHUD");
		// ShootManager was added before this HUD existed, so its enemyLifeHUD is set now through
		// GetComponent.
		player.GetComponent<ShootManager>().enemyLifeHUD = Add<lifeGaujeEnemy>(enemyLife, l => { l.mytexture = Tex("EnemyLifeFrame", 256, 32); l.size = new Vector2(256f, 32f); });
		Add<EnemyLifeBar>(GuiTexture("EnemyLifeBar", enemyLife, new Rect(0f, 0f, 200f, 16f)).gameObject);

		// Pause menu and in-game options
		GameObject pauseMenu = Obj("PauseMenu");
		// TimeManager shows this root when the game pauses, and it holds both the pause page and
		// the options page.
		time.pauseGUI = pauseMenu;
		GameObject pause = Obj("Pause", pauseMenu);
		GameObject pauseTexts = Obj("PauseTexts", pause);
		GameObject options = Obj("OptionsInGame", pauseMenu);
		PauseIngame pauseMenuScript = Add<PauseIngame>(pause, p =>
		{
			p.guiParent1 = pauseTexts;
			p.continueTXT = GuiText("Continue", pauseTexts, "Reprendre");
			p.settingsTXT = GuiText("Settings", pauseTexts, "Options");
			p.quitTXT = GuiText("Quit", pauseTexts, "Quitter");
			p.selector = GuiTexture("PauseSelector", pauseTexts, new Rect(100f, 120f, 300f, 40f));
			p.transparent = new Color(1f, 1f, 1f, 0f);
			p.options = options;
			p.loadingScreen = GuiTexture("PauseLoading", pauseMenu).gameObject;
			// The loading screen is created hidden.
			p.loadingScreen.SetActive(false);
		});
		Add<OptionsInGame>(options, o =>
		{
			o.qualityTXT = GuiText("QualityTXT", options); o.qualityItemTXT = GuiText("QualityItemTXT", options);
			// qualityITEM and qualityItemTXT hold the same GUIText.
			o.qualityITEM = o.qualityItemTXT; o.volumeTXT = GuiText("VolumeTXT", options, "Volume");
			o.yAxisTXT = GuiText("YAxisTXT", options); o.langueTXT = GuiText("LangueTXT", options);
			o.creditsTXT = GuiText("ControlsTXT", options); o.yGUI = GuiText("YAxisValue", options);
			o.language = GuiText("LanguageValue", options); o.confirmer = GuiText("Apply", options); o.retour = GuiText("Back", options);
			o.selector = GuiTexture("OptionsSelector", options, new Rect(100f, 220f, 300f, 40f));
			o.selectorVolume = GuiTexture("VolumeSelector", options, new Rect(394f, 170f, 10f, 20f));
			o.bgVolume = GuiTexture("VolumeBG", options, new Rect(269f, 170f, 125f, 20f));
			o.selectorVolumeOn = Tex("VolumeSelectorOn"); o.selectorVolumeOff = Tex("VolumeSelectorOff");
			o.bgVolumeOn = Tex("VolumeBGOn"); o.bgVolumeOff = Tex("VolumeBGOff");
			// The five quality names, from 0 to 4, for each of the two languages.
			o.qualityLvlEN = new[] { "Very low", "Low", "Medium", "High", "Very high" };
			o.qualityLvlFR = new[] { "Très bas", "Bas", "Moyen", "Haut", "Très haut" };
			o.main = pause;
			// The options script points back at the pause texts and script, so it can return to
			// the pause page.
			o.newGame = pauseMenuScript.continueTXT; o.options = pauseMenuScript.settingsTXT; o.quit = pauseMenuScript.quitTXT;
			o.gamepadFR = Tex("GamepadFR"); o.gamepadEN = Tex("GamepadEN");
			o.gamepadTextureMainMenu = GuiTexture("Gamepad", options);
			o.dialsEN = Texs("DialEN", 10); o.dialsFR = Texs("DialFR", 10);
			o.introEN = Texs("IntroEN", 10); o.introFR = Texs("IntroFR", 10);
			o.popupEN = Texs("PopupEN", 10); o.popupFR = Texs("PopupFR", 10);
			o.objectifsEN = Texs("ObjectifEN", 10); o.objectifsFR = Texs("ObjectifFR", 10);
			o.scriptPause = pauseMenuScript;
		});

		// Checkpoints and the fall zone
		GameObject respawn = Obj("Respawn", null, new Vector3(0f, 1f, 0f));
		Add<BoxCollider>(respawn, c => { c.isTrigger = true; c.size = new Vector3(4f, 2f, 4f); });
		Add<RespawnCheckPoint>(respawn);
		controller.lastRespawnPoint = respawn;
		// The next checkpoint is 22 units forward in +z, with a 6×2×4 trigger.
		Add<RespawnCheckPoint>(Trigger(Obj("Respawn2", null, new Vector3(0f, 1f, 22f)), new Vector3(6f, 2f, 4f))); // the next one on her way
		GameObject fall = Obj("FallZone", null, new Vector3(0f, -20f, 0f));
		// A 400×2×400 trigger 20 below the ground catches any fall off the map. It takes 20
		// damage, fades for 1 s and refills the dash.
		Add<BoxCollider>(fall, c => { c.isTrigger = true; c.size = new Vector3(400f, 2f, 400f); });
		Add<RespawnDetector>(fall, r => { r.timerFade = 1f; r.FallDamage = 20f; r.refillDash = true; });

		// Footstep surfaces in the dirt on her way out of the start (+z): snow, then ice
		Add<SfxFootstepTrigger>(Trigger(Obj("SnowSurface", null, new Vector3(0f, 1f, 4f)), new Vector3(4f, 4f, 4f)), f => { f.type = SfxFootstepTrigger.Type.Snow; f.exitType = SfxFootstepTrigger.Type.Dirt; });
		Add<SfxFootstepTrigger>(Trigger(Obj("IceSurface", null, new Vector3(0f, 1f, 12f)), new Vector3(4f, 4f, 6f)), f => { f.type = SfxFootstepTrigger.Type.Ice; f.exitType = SfxFootstepTrigger.Type.Dirt; });

		// MainEnemies must come after the marker's creation, since it finds the marker by name.
		// The helpers create the objects found by type below.
		MainPowers();
		MainEnemies();
		MainStory();
		MainSound();

		// Core fields that point at the other helpers' objects
		animManager._scriptFightMusicPlayer = UnityEngine.Object.FindObjectOfType<FightMusicPlayer>();
		OptionsInGame optionsScript = options.GetComponent<OptionsInGame>();
		optionsScript.scriptDialHolder = UnityEngine.Object.FindObjectOfType<DialoguesHolder>();
		optionsScript.scriptObjectifHolder = UnityEngine.Object.FindObjectOfType<ObjectifsImgHolder>();
		optionsScript.scriptPopUp = UnityEngine.Object.FindObjectOfType<FTUEImgHolder>();
	}
}
