/*
 * Builds the sound side of the main scene on a strip at z = SoundZ. The ambience and music objects
 * come first, then a row of trigger boxes along x that start and stop them, then sound managers,
 * HUD pieces, a debug camera, a radar and loose effects. Zone places each trigger and returns its
 * component, switching it off when not active; Pair cross-wires a one-way trigger with its return
 * trigger. In each pair the return trigger starts inactive at the lower x, and the one-way trigger
 * after it starts active. The ambience and music objects must exist before the triggers, which
 * hold them as GameObject references.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	// The sound zones lie along x on a strip of their own at z = SoundZ, far from the heroine's start.
	public const float SoundZ = 400f;

	static void MainSound ()
	{
		// Centred at x = 100 and 300 wide, the ground runs from x = -50 to 250, under every zone
		// from 10 to 165 and the sound objects up to 190; its top is at y = 0 and its depth of 40
		// matches the triggers'.
		GameObject ground = Obj("SoundZonesGround", null, new Vector3(100f, -0.5f, SoundZ));
		Add<BoxCollider>(ground, b => b.size = new Vector3(300f, 1f, 40f));

		// ---- ambience sources ----
		GameObject storm = Obj("Amb2d_ExteriorStorm");
		// Every ambience fades in and out over 2 seconds and owns child layers: Loop children for
		// steady beds, Grains children for random one-shots.
		Add<Amb2d_ExteriorStorm>(storm, a => { a.fadeInTime = 2f; a.fadeOutTime = 2f; a.windStormy = Loop("WindStormy", storm); a.windCorridor = Loop("WindCorridor", storm); a.windInTrees = Loop("WindInTreesStorm", storm); });
		GameObject trees = Obj("Amb2d_ExteriorWithTrees");
		Add<Amb2d_ExteriorWithTrees>(trees, a => { a.fadeInTime = 2f; a.fadeOutTime = 2f; a.windBase = Loop("WindBase", trees); a.windInTrees = Loop("WindInTrees", trees); a.Crows = Grains("Crows", trees); });
		GameObject corridor = Obj("Amb2d_ExteriorCorridor");
		Add<Amb2d_ExteriorCorridor>(corridor, a => { a.fadeInTime = 2f; a.fadeOutTime = 2f; a.windCorridor = Loop("WindCorridorLoop", corridor); a.windGusts = Grains("WindGusts", corridor); });
		GameObject cave = Obj("Amb2d_Cave");
		Add<Amb2d_Cave>(cave, a => { a.fadeInTime = 2f; a.fadeOutTime = 2f; a.waterDrips = Loop("WaterDrips", cave); a.drone = Loop("Drone", cave); a.windGusts = Grains("CaveGusts", cave); a.bats = Grains("Bats", cave); });
		// Aimed at the tree ambience, the same one the first one-way trigger stops.
		Add<AUDIO_Trigger_Start>(Obj("AUDIO_Trigger_Start"), t => { t.initialDelay = 1f; t.objectToTrigger = trees; });

		// ---- music sources ----
		GameObject intro = Obj("MusicAmbient_Intro");
		Audio(intro, Sound("MusicIntro", 60f), true, 0.8f);
		Add<MusicAmbient_Intro>(intro, m => { m.fadeInTime = 2f; m.fadeOutTime = 2f; });
		MusicAmbientFTUE02 ftue = Add<MusicAmbientFTUE02>(Music("MusicAmbientFTUE02"), m => { m.fadeInTime = 2f; m.fadeOutTime = 2f; });
		MusicAmbientCave caveMusic = Add<MusicAmbientCave>(Music("MusicAmbientCave"), m => { m.fadeInTime = 2f; m.fadeOutTime = 2f; });
		MusicAmbientLD3 ld3 = Add<MusicAmbientLD3>(Music("MusicAmbientLD3"), m => { m.fadeInTime = 2f; m.fadeOutTime = 2f; });
		GameObject bridgeMusic = Obj("MusicAmbientBridge");
		// The bridge intro comes from Loop with looping off, so it plays once; the bridge loop
		// keeps the default looping source, and .audio returns each child's AudioSource.
		Add<MusicAmbientBridge>(bridgeMusic, m => { m.introSource = Loop("BridgeIntro", bridgeMusic, 0.8f, false).audio; m.loopSource = Loop("BridgeLoop", bridgeMusic).audio; m.introTime = 3f; m.loopFadeInTime = 2f; m.loopFadeOutTime = 2f; });
		GameObject fight = Obj("FightMusicPlayer");
		Add<FightMusicPlayer>(fight, f => f.musics = new[] { Fight("FightMusic01", fight), Fight("FightMusic02", fight) });

		// ---- zone triggers, walking +x: each pair's return trigger lies just before its one-way trigger ----
		var ftue01Back = Zone<AUDIO_Trigger_Corridor01_to_FTUE01>("AUDIO_Trigger_Corridor01_to_FTUE01", 10f, false);
		var ftue01Out = Zone<AUDIO_Trigger_FTUE01_to_Corridor01>("AUDIO_Trigger_FTUE01_to_Corridor01", 15f, true);
		// Worked example: ftue01Out stops trees and plays corridor, and ftue01Back, inactive at x
		// = 10, stops corridor and plays trees; walking +x the heroine meets the active trigger at
		// x = 15.
		Pair(ftue01Out, ftue01Back, trees, corridor);
		var ftue02Back = Zone<AUDIO_Trigger_FTUE02_to_Corridor01>("AUDIO_Trigger_FTUE02_to_Corridor01", 25f, false);
		var ftue02In = Zone<AUDIO_Trigger_Corridor01_to_FTUE02>("AUDIO_Trigger_Corridor01_to_FTUE02", 30f, true);
		Pair(ftue02In, ftue02Back, corridor, storm);
		var corr02Back = Zone<AUDIO_Trigger_Corridor02_to_FTUE02>("AUDIO_Trigger_Corridor02_to_FTUE02", 40f, false);
		var corr02In = Zone<AUDIO_Trigger_FTUE02_to_Corridor02>("AUDIO_Trigger_FTUE02_to_Corridor02", 45f, true);
		Pair(corr02In, corr02Back, storm, trees);
		// A one-way trigger with no return trigger; it also stops the FTUE02 music.
		Zone<AUDIO_Trigger_Corridor02_to_Cliff>("AUDIO_Trigger_Corridor02_to_Cliff", 55f, true, t => { t.objectToStop = trees; t.objectToPlay = storm; t.musicToStop = ftue.gameObject; });
		var caveBack = Zone<AUDIO_Trigger_Cave_to_Storm>("AUDIO_Trigger_Cave_to_Storm", 60f, false);
		var caveIn = Zone<AUDIO_Trigger_Storm_to_Cave>("AUDIO_Trigger_Storm_to_Cave", 65f, true);
		Pair(caveIn, caveBack, storm, cave);
		Zone<MUSIC_Trigger_CaveEntry>("MUSIC_Trigger_CaveEntry", 70f, true, t => t.musicToPlay = caveMusic.gameObject);
		Zone<MUSIC_Trigger_CaveExit>("MUSIC_Trigger_CaveExit", 80f, true, t => t.musicToStop = caveMusic.gameObject);
		// Zone<BoxCollider> finds the box Zone just added, so the twin is a bare trigger, handed
		// to the LD3 trigger as its parentedTrigger.
		GameObject cliffTwin = Zone<BoxCollider>("AUDIO_Trigger_CliffExit_Twin", 88f, true).gameObject;
		Zone<AUDIO_Trigger_CliffExit_to_LD3>("AUDIO_Trigger_CliffExit_to_LD3", 90f, true, t => { t.objectToPlay = trees; t.objectToStop = storm; t.musicToPlay = ld3.gameObject; t.parentedTrigger = cliffTwin; });
		// Width 6 instead of the default 2, so this zone spans x = 97 to 103.
		Zone<AUDIO_Trigger_LD3_CliffPlatform>("AUDIO_Trigger_LD3_CliffPlatform", 100f, true, t => { t.playOnEnter = storm; t.playOnExit = trees; }, 6f);
		Zone<AUDIO_Trigger_LD3_RectangleStructure>("AUDIO_Trigger_LD3_RectangleStructure", 110f, true, t => { t.playOnEnter = corridor; t.playOnExit = trees; }, 6f);
		Zone<MUSIC_Trigger_StopLD3Music>("MUSIC_Trigger_StopLD3Music", 118f, true, t => t.musicToStop = ld3.gameObject);
		var ld3Back = Zone<AUDIO_Trigger_Bridge_to_LD3>("AUDIO_Trigger_Bridge_to_LD3", 120f, false);
		var ld3Out = Zone<AUDIO_Trigger_LD3_to_Bridge>("AUDIO_Trigger_LD3_to_Bridge", 125f, true);
		Pair(ld3Out, ld3Back, trees, storm);
		Zone<MUSIC_Trigger_Bridge>("MUSIC_Trigger_Bridge", 130f, true, t => t.musicToPlay = bridgeMusic);
		var ld4Back = Zone<AUDIO_Trigger_LD4_to_Bridge>("AUDIO_Trigger_LD4_to_Bridge", 140f, false);
		var ld4In = Zone<AUDIO_Trigger_Bridge_to_LD4>("AUDIO_Trigger_Bridge_to_LD4", 145f, true);
		Pair(ld4In, ld4Back, storm, corridor);
		Zone<AUDIO_Trigger_Ending>("AUDIO_Trigger_Ending", 155f, true, t => { t.playOnEnter = storm; t.playOnExit = corridor; }, 6f);
		// The bird granulator gets its AudioSource inside the callback, before Zone returns.
		Zone<Granulator>("Granulator_Birds", 165f, true, g => { Audio(g.gameObject); g.audioAssets = new[] { Sound("Bird1", 0.5f), Sound("Bird2", 0.5f) }; g.initialDelay = 0.5f; g.minSpawnTime = 1f; g.maxSpawnTime = 2f; }, 6f);
		GameObject waterfall = Obj("Loop_3dSound_Waterfall", null, new Vector3(175f, 1f, SoundZ));
		// maxDistance 3 keeps the waterfall audible only within a few units of (175, 1, SoundZ).
		Add<Loop_3dSound>(waterfall, l => { AudioSource a = l.audio; a.clip = Sound("Waterfall", 8f); a.loop = true; a.playOnAwake = false; a.maxDistance = 3f; });

		// ---- other sounds ----
		Add<SoundManager>(Obj("SoundManager"), s => { s.dashing = new[] { Sound("Dash1"), Sound("Dash2") }; s.releaseDash = new[] { Sound("ReleaseDash") }; s.climbing = new[] { Sound("Climb") }; s.shooting = new[] { Sound("Shoot1"), Sound("Shoot2") }; });
		GameObject fire = Host.Prefab("CampFireSfx");
		Add<SfxFire>(fire, f => { f.fireOnSource = Audio(fire); f.fireLoopSource = Audio(fire, Sound("FireLoop", 4f), true, 0.6f); f.fireOnSounds = new[] { Sound("FireOn1", 0.5f), Sound("FireOn2", 0.5f) }; f.fadeInTime = 2f; });
		// The camp fire at x = 185 points at the CampFireSfx prefab built just above.
		Add<BraseroSFX>(Obj("CampFire", null, new Vector3(185f, 0f, SoundZ)), b => b.BraseroSfxGO = fire);
		GameObject spawn = Obj("PlayerSpawn_Audio");
		Audio(spawn, Sound("SpawnAmbience", 30f), true, 0.7f);
		Add<PlayerSpawn_AudioFadeIn>(spawn, p => p.fadeInSpeed = 1f);

		GameObject player = GameObject.Find("Player");
		// The check keeps a second PlayerSoundManager off a player that already has one, and skips
		// the step when there is no Player.
		if (player != null && player.GetComponent<PlayerSoundManager>() == null)
			Add<PlayerSoundManager>(player, p => p.playerSoundManager = Host.Prefab("PlayerSoundManager", typeof(AudioSource)));

		// ---- HUD ----
		Add<UIAttack>(Obj("UIAttack"), u => { u.dashUIs = new Texture[] { Tex("AttackLight", 128, 128), Tex("AttackDark", 128, 128) }; u.offset = new Vector2(-120f, -90f); u.size = new Vector2(55f, 55f); });
		Add<UIPower>(Obj("UIPower"), u => { u.dashUIs = new Texture[] { Tex("PowerNeutral", 128, 128), Tex("PowerLight", 128, 128), Tex("PowerDark", 128, 128) }; u.offset = new Vector2(120f, -90f); u.size = new Vector2(50f, 50f); });
		Add<UIDecoBar>(Obj("UIDecoBar"), u => { u.mytexture = Tex("DecoBar", 210, 32); u.offset = new Vector2(-50f, -40f); u.size = new Vector2(210f, 32f); });
		Add<DashBar>(Obj("DashBar"), d => { d.mytexture = Tex("DashBar", 252, 22); d.offset = new Vector2(-60f, -60f); d.size.y = 22f; });
		Add<HUDHighlights>(GuiTexture("HUDHighlights").gameObject, h => { h.highlights = new Texture[] { Tex("HighlightLight", 100, 260), Tex("HighlightNeutral", 100, 260), Tex("HighlightDark", 100, 260) }; h.viewPosX = 0.02f; h.viewPosY = 0.5f; });
		Add<displayVersionNumber>(GuiText("VersionNumber").gameObject, d => { d.versionNumber = "0.9"; d.enable = true; });
		GameObject dashLabel = GuiText("DashInfosLabel").gameObject;
		Add<displayDashInfos>(GuiText("DashInfos", dashLabel).gameObject, d => { d.player = player; d.enable = true; });
		GameObject recu = Obj("FeedbackDegatRecu");
		// Four full-red damage overlays; feedbackDegatRecu is given fade speed 2 and maximum
		// opacity 0.6.
		for (int i = 0; i < 4; i++)
			GuiTexture("DegatRecu" + i, recu).color = new Color(1f, 0f, 0f, 1f);
		Add<feedbackDegatRecu>(recu, f => { f.fadeSpeed = 2f; f.maxOpacity = 0.6f; });
		Add<feedbackDegatInflige>(GuiTexture("FeedbackDegatInflige", null, new Rect(0f, 0f, 40f, 40f)).gameObject);

		// ---- debug: J swaps to the free camera, which BasicCamera flies ----
		DNManager dn = UnityEngine.Object.FindObjectOfType<DNManager>();
		// The checks cover a missing DNManager, a missing free camera or an existing BasicCamera,
		// so nothing is added twice.
		if (dn != null && dn.freeCamera != null && dn.freeCamera.GetComponent<BasicCamera>() == null)
			Add<BasicCamera>(dn.freeCamera);

		// ---- radar ----
		GameObject target = Obj("RadarTarget", null, new Vector3(0f, 0f, -500f));
		// The radar's only target sits at z = -500, far behind the start, with displayingTime 3.
		Add<GUIRadar>(Obj("GUIRadar"), r => { r.arrow = Tex("RadarArrow", 32, 32); r.displayingTime = 3f; r.objects.Add(target); });

		// ---- effects ----
		Add<DestroyAfterDelay>(Obj("FX_Sparks"), d => d.delay = 2f);
		Add<DestroyAfterDelay>(Obj("FX_PooledBlood"), d => { d.delay = 1f; d.pooledObject = true; });
		GameObject torch = Obj("FX_Torch");
		Add<ParticleSystem>(torch, p => p.playOnAwake = false);
		Add<PlayFXIfTrue>(torch, p => p.timerOff = 1f);
		GameObject banner = Obj("FX_Banner");
		Add<Animation>(banner, a => a.clip = Clip("BannerWave", 1f));
		Add<PlayLoopAnimation>(banner);
		Add<SkyboxAnim>(Obj("SkyDome"));
		GameObject debris = Obj("FX_Debris", null, new Vector3(190f, 5f, SoundZ));
		Add<Rigidbody>(debris, r => r.useGravity = false);
		// Without gravity, only the AddForce component moves the debris; VelocityChange applies
		// the force as an instant change of velocity, ignoring mass.
		Add<AddForce>(debris, f => { f.force = new Vector3(0f, 0f, 5f); f.forceMode = ForceMode.VelocityChange; });
		Add<ActiveFX>(Obj("FX_LightMaterial"), f => f._matLight = new Material((Shader)null) { name = "LightEmissive" });
		GameObject geometry = Obj("LevelGeometry");
		Add<pb_Object>(Obj("Block", geometry));
		Add<RebuildMeshOnWake>(geometry);
		Add<RotateArthya>(Obj("ArthyaPreview"));
	}

	// A looping ambience layer as a child.
	static GameObject Loop (string name, GameObject parent, float volume = 0.8f, bool loop = true)
	{
		GameObject go = Obj(name, parent);
		// The clip takes the child's name and length 10; volume 0.8 and looping are the defaults,
		// and the bridge intro turns looping off.
		Audio(go, Sound(name, 10f), loop, volume);
		return go;
	}

	// A child that granulates random one-shots.
	static GameObject Grains (string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		Audio(go);
		// Clip names append 1 and 2 to the child's name, so Grains("Crows", trees) uses Crows1 and
		// Crows2; spawn times lie between 1 and 2 after a 0.5 initial delay.
		Add<GranulatorWithMethod>(go, g => { g.audioAssets = new[] { Sound(name + "1", 0.5f), Sound(name + "2", 0.5f) }; g.initialDelay = 0.5f; g.minSpawnTime = 1f; g.maxSpawnTime = 2f; });
		return go;
	}

	/// <summary>
	/// A top-level music object whose looping clip, length 60 at volume 0.8, shares its name.
	/// </summary>
	static GameObject Music (string name)
	{
		GameObject go = Obj(name);
		Audio(go, Sound(name, 60f), true, 0.8f);
		return go;
	}

	static InteractiveMusic Fight (string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		// Both layers are looping children named after the music, such as FightMusic01_Layer01 and
		// FightMusic01_Layer02, with crossfadeTime 1.
		return Add<InteractiveMusic>(go, m => { m.fadeInTime = 2f; m.fadeOutTime = 2f; m.crossfadeTime = 1f; m.layer01Source = Loop(name + "_Layer01", go).audio; m.layer02Source = Loop(name + "_Layer02", go).audio; });
	}

	// A trigger box across the zone strip at x.
	static T Zone<T> (string name, float x, bool active, Action<T> init = null, float width = 2f) where T : Component
	{
		GameObject go = Obj(name, null, new Vector3(x, 1f, SoundZ));
		// The box is width wide along x, 4 high and 40 deep across the strip; centred at y = 1, it
		// covers y = -1 to 3.
		Add<BoxCollider>(go, b => { b.isTrigger = true; b.size = new Vector3(width, 4f, 40f); });
		// Looking up T first returns the box collider itself when T is BoxCollider, instead of
		// adding a second one.
		T c = go.GetComponent<T>() ?? Add<T>(go);
		init?.Invoke(c);
		// Deactivation comes after init, so an inactive trigger is fully set up by the time
		// something enables it.
		go.SetActive(active);
		return c;
	}

	// Links a one-way trigger and its return trigger (their scripts share field names): each stops what the other plays and arms the other.
	static void Pair (Component there, Component back, GameObject from, GameObject to)
	{
		// dynamic binds the field names at run time, so the same lines serve every trigger type; a
		// type missing objectToStop, objectToPlay or oppositeTrigger throws a
		// RuntimeBinderException here.
		dynamic a = there, b = back;
		a.objectToStop = from; a.objectToPlay = to; a.oppositeTrigger = back.gameObject;
		b.objectToStop = to; b.objectToPlay = from; b.oppositeTrigger = there.gameObject;
	}
}
