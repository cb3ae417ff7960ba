using System.Linq;
using UnityEngine;
using Xunit;

public class SoundHudTests
{
	// Loads "Main" with the intro skipped, so the heroine is under control from the first frame.
	static GameObject Play ()
	{
		GameObject player = Playing.Main();
		Host.Step();
		return player;
	}

	// Walks the heroine's CharacterController along the sound zones' strip to x, a step a frame
	// (from x0 if given).
	static void Walk (GameObject player, float x, float x0 = float.NaN)
	{
		if (!float.IsNaN(x0))
			player.transform.position = new Vector3(x0, 0f, Scenes.SoundZ);
		CharacterController cc = player.GetComponent<CharacterController>();
		float dir = x > player.transform.position.x ? 1f : -1f;
		for (int i = 0; i < 600 && (x - player.transform.position.x) * dir > 0f; i++)
		{
			cc.Move(new Vector3(dir * 0.25f, 0f, 0f));
			Host.Step();
		}
	}

	static AudioSource Source (string path) { return GameObject.Find(path).audio; }

	static void Key (KeyCode key)
	{
		Host.SetKey(key, true);
		Host.Step();
		Host.SetKey(key, false);
	}

	[Fact]
	public void Job30_CrossingBridgeToLD3FadesTheStormOutAndTheTreesIn_AndGranulatorsPlayOneShots ()
	{
		GameObject player = Play();
		GameObject there = GameObject.Find("AUDIO_Trigger_LD3_to_Bridge");
		Assert.Null(GameObject.Find("AUDIO_Trigger_Bridge_to_LD3"));
		Host.Run(1.5f);

		// From the third zone onto the bridge: the storm comes, the way-back trigger is armed.
		Walk(player, 127.5f, 122.5f);
		Host.Run(2.5f);
		AudioSource stormy = Source("Amb2d_ExteriorStorm/WindStormy"), trees = Source("Amb2d_ExteriorWithTrees/WindBase");
		Assert.True(stormy.isPlaying);
		Assert.InRange(stormy.volume, 0.79f, 0.81f);
		Assert.False(trees.isPlaying);
		GameObject back = GameObject.Find("AUDIO_Trigger_Bridge_to_LD3");
		Assert.False(there.activeSelf);

		// And back: the storm fades out and pauses, the trees fade in, the pair swaps again.
		Walk(player, 120.5f);
		Assert.False(back.activeSelf);
		Assert.True(there.activeSelf);
		Host.Run(1f);
		Assert.InRange(stormy.volume, 0.3f, 0.5f);
		Assert.InRange(trees.volume, 0.3f, 0.5f);
		Assert.True(trees.isPlaying);
		Host.Run(1.2f);
		Assert.False(stormy.isPlaying);
		Assert.InRange(trees.volume, 0.79f, 0.81f);

		// The crows granulate random one-shots while the trees play.
		AudioSource crows = Source("Amb2d_ExteriorWithTrees/Crows");
		Assert.StartsWith("Crows", crows.lastPlayedOneShot.name);
		Assert.Empty(Host.Errors);
	}

	// Each ambience fades out over its fadeOutTime, here shorter than its fade-in, and is silent when it pauses.
	[Fact]
	public void Rules_AmbiencesFadeOutOverTheirFadeOutTime ()
	{
		GameObject player = Play();
		Object.FindObjectOfType<Amb2d_ExteriorWithTrees>().fadeOutTime = 1f;
		Object.FindObjectOfType<Amb2d_ExteriorStorm>().fadeOutTime = 1f;
		Object.FindObjectOfType<Amb2d_ExteriorCorridor>().fadeOutTime = 1f;
		AudioSource trees = Source("Amb2d_ExteriorWithTrees/WindBase"), stormy = Source("Amb2d_ExteriorStorm/WindStormy");
		AudioSource corridor = Source("Amb2d_ExteriorCorridor/WindCorridorLoop");
		Host.Run(3.5f);

		// Onto the bridge (trees out), on to the fourth zone (storm out), back to the bridge (corridor out).
		Walk(player, 127.5f, 122.5f);
		Host.Run(1.2f);
		Assert.False(trees.isPlaying);
		Assert.True(trees.volume < 0.05f);
		Walk(player, 147.5f);
		Host.Run(1.2f);
		Assert.False(stormy.isPlaying);
		Assert.True(stormy.volume < 0.05f);
		Host.Run(1f); // the corridor fades all the way in
		Walk(player, 137.5f);
		Host.Run(1.2f);
		Assert.False(corridor.isPlaying);
		Assert.True(corridor.volume < 0.05f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job31_ZoneMusicStartsAndStopsAtItsTriggers_FightsPlayCombatMusic_LowHpAddsTheSecondLayer ()
	{
		// She walks up to the melee enemy, in its sight: it fights her, and one of the fight musics fades its first layer in.
		GameObject player = Play();
		FightMusicPlayer fight = FightMusicPlayer.instance;
		player.transform.position = Scenes.MeleeSpot + new Vector3(0f, 0f, 24f);
		Host.SetAxis("Vertical", -0.75f);
		for (int i = 0; i < 300 && !fight._isPlayingMusic; i++)
			Host.Step();
		Host.SetAxis("Vertical", 0f);
		Host.Run(1f);
		InteractiveMusic music = fight.musics.Single(m => m.layer01Source.isPlaying);
		Assert.InRange(music.layer01Source.volume, 0.45f, 0.55f);
		Assert.Equal(0f, music.layer02Source.volume);

		// Out of its reach (on the sound zones' strip), low hp crossfades to the second layer,
		// even with a fade-in no slower than the crossfade.
		music.fadeInTime = music.crossfadeTime;
		player.transform.position = new Vector3(0f, 0f, Scenes.SoundZ);
		player.GetComponent<lifeGauje>().TakeDammage(80f, false, false, null);
		Host.Run(1.2f);
		Assert.InRange(music.layer02Source.volume, 0.75f, 0.82f);
		Assert.InRange(music.layer01Source.volume, 0f, 0.05f);

		// No fight for timeUntilMusicOff seconds after its last check: the combat music stops.
		Host.Run(8.5f);
		Assert.False(fight._isPlayingMusic);
		Host.Run(3.5f);
		Assert.False(music.layer01Source.isPlaying);

		AudioSource cave = Source("MusicAmbientCave");
		Walk(player, 72f, 67.5f);
		Host.Run(2f);
		Assert.True(cave.isPlaying);
		Assert.InRange(cave.volume, 0.75f, 0.81f);
		Walk(player, 82f);
		Host.Run(2.1f);
		Assert.False(cave.isPlaying);

		// Onto the bridge: its intro plays, then its loop; the trigger is spent.
		MusicAmbientBridge bridge = MusicAmbientBridge.instance;
		Walk(player, 132.5f, 127.5f);
		Assert.True(bridge.introSource.isPlaying);
		Assert.False(bridge.loopSource.isPlaying);
		Host.Run(3f);
		Assert.True(bridge.loopSource.isPlaying);
		Assert.Null(GameObject.Find("MUSIC_Trigger_Bridge"));
	}

	[Fact]
	public void Job32_CampFireSoundSoundManagerSpawnFadeAndThePlayerSoundManager ()
	{
		GameObject player = Play();

		// BraseroSFX put its fire sound under the camp fire.
		GameObject campFire = GameObject.Find("CampFire");
		Assert.Equal(campFire.transform.position, campFire.GetComponentInChildren<SfxFire>().transform.position);

		// Nightfall at the crystal lights the brazier with one of the ignitions; standing at it, its loop fades in; stepping away pauses it.
		Cristal.instance.canPushHUD = true; // as the crystal tutorial does once she has looked at it
		Host.SetAxis("Shot", -1f);
		Host.Run(3.2f);
		Host.SetAxis("Shot", 0f);
		Host.Run(1f);
		GameObject brasero = GameObject.Find("Brasero");
		SfxFire fire = brasero.GetComponentInChildren<SfxFire>();
		Assert.StartsWith("FireOn", fire.fireOnSource.lastPlayedOneShot.name);
		player.transform.position = brasero.transform.position;
		Host.Run(0.5f);
		Assert.InRange(fire.fireLoopSource.volume, 0.45f, 0.55f);
		player.transform.position = Vector3.zero;
		Host.Step();
		Host.Step();
		Assert.False(fire.fireLoopSource.isPlaying);

		// The spawn ambience eases up to its volume from silence.
		AudioSource spawn = Source("PlayerSpawn_Audio");
		Assert.True(spawn.isPlaying);
		Assert.InRange(spawn.volume, 0.55f, 0.7f);

		// The heroine carries her sound manager's copy.
		Assert.Equal(player.transform, GameObject.Find("PlayerSoundManager(Clone)").transform.parent);

		// The sound manager survives a level load.
		SoundManager sounds = SoundManager.instance;
		Host.LoadLevel("EndOfPrologue");
		Host.Step();
		Assert.True(sounds != null && SoundManager.instance == sounds);
	}

	[Fact]
	public void Job33_HudIconsFollowTheBalance_TextsAndFlashesShow ()
	{
		Play();
		GameObject viseur = GameObject.Find("Viseur");
		GUITexture inflige = GameObject.Find("FeedbackDegatInflige").guiTexture;
		Assert.Equal(viseur.guiTexture.pixelInset.x - 19.5f, inflige.pixelInset.x);
		Host.Run(0.2f);
		GUITexture[] recu = GameObject.Find("FeedbackDegatRecu").GetComponentsInChildren<GUITexture>();
		Assert.Equal(4, recu.Length);
		Assert.InRange(recu[3].color.a, 0.3f, 0.45f);
		Assert.Equal(recu[0].color, recu[3].color);
		Host.Run(0.8f);
		Assert.Null(GameObject.Find("FeedbackDegatRecu"));
		Assert.Null(GameObject.Find("FeedbackDegatInflige"));

		string[] drawn = Host.GuiDraws.Where(d => d.texture != null).Select(d => d.texture.name).ToArray();
		Assert.Contains("PowerNeutral", drawn);
		Assert.Contains("DecoBar", drawn);
		Assert.DoesNotContain("AttackLight", drawn);
		Assert.Equal(250f, GameObject.Find("DashBar").GetComponent<DashBar>().size.x);
		Balance.instance.balance = 1;
		Host.Step();
		drawn = Host.GuiDraws.Where(d => d.texture != null).Select(d => d.texture.name).ToArray();
		Assert.Contains("PowerDark", drawn);
		Assert.Contains("AttackDark", drawn);
		Balance.instance.balance = -1;
		Host.Step();
		drawn = Host.GuiDraws.Where(d => d.texture != null).Select(d => d.texture.name).ToArray();
		Assert.Contains("PowerLight", drawn);
		Assert.Contains("AttackLight", drawn);

		GUITexture highlight = GameObject.Find("HUDHighlights").guiTexture;
		Assert.Equal("HighlightNeutral", highlight.texture.name);
		// 100x260 scaled by the 16:9 screen's ratio (1280x720), not by a truncated 1.
		Assert.Equal("(x:0.00, y:-231.11, width:177.78, height:462.22)", highlight.pixelInset.ToString());
		Assert.Equal("v0.9", GameObject.Find("VersionNumber").guiText.text);
		Assert.Equal("Peut dasher : ", GameObject.Find("DashInfosLabel").guiText.text);
		GUIText dashInfos = GameObject.Find("DashInfosLabel/DashInfos").guiText;
		Assert.Equal("OUI", dashInfos.text);
		Assert.Equal(Color.green, dashInfos.material.color);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job34_RadarArrowSitsAtTheScreenEdgeForAnOffScreenObjectUntilItsTimeIsUp ()
	{
		Play();
		GUIRadar radar = Object.FindObjectOfType<GUIRadar>();
		GameObject target = radar.objects[0];
		Camera cam = Camera.main;
		target.transform.position = cam.transform.position + cam.transform.forward * 10f + cam.transform.right * 100f;
		Host.Step();
		GUIDraw arrow = Host.GuiDraws.Single(d => d.texture == radar.arrow);
		Assert.Equal(cam.pixelWidth - 30f, arrow.rect.x);
		Assert.InRange(arrow.rect.y, 0f, cam.pixelHeight);
		Assert.InRange(arrow.angle, -45f, 45f);

		// On screen (the arrow's anchor is distanceAbove over the object): no arrow.
		target.transform.position = cam.transform.position + cam.transform.forward * 60f - cam.transform.up * radar.distanceAbove;
		Host.Step();
		Assert.DoesNotContain(Host.GuiDraws, d => d.texture == radar.arrow);

		// Behind the camera, mirrored around the centre: above it, outside the blind spot on y only (its point
		// is at 0.5, 1.5), the arrow sits at the top edge; to its right, outside on x only, at the right edge.
		target.transform.position = cam.ViewportToWorldPoint(new Vector3(0.5f, -0.5f, -10f)) - cam.transform.up * radar.distanceAbove;
		Host.Step();
		Assert.Equal(0f, Host.GuiDraws.Single(d => d.texture == radar.arrow).rect.y);
		target.transform.position = cam.transform.position - cam.transform.forward * 10f + cam.transform.right * 7f - cam.transform.up * radar.distanceAbove;
		Host.Step();
		Assert.Equal(cam.pixelWidth - 30f, Host.GuiDraws.Single(d => d.texture == radar.arrow).rect.x);

		Host.Run(3f);
		Assert.Empty(radar.objects);
		Assert.Null(target.GetComponent<TimeSinceStarted>());
		Assert.DoesNotContain(Host.GuiDraws, d => d.texture == radar.arrow);
	}

	[Fact]
	public void Job35_EffectsEachDoTheirOneThing ()
	{
		Play();
		ParticleSystem torch = GameObject.Find("FX_Torch").particleSystem;
		Assert.False(torch.isPlaying);
		Rigidbody debris = GameObject.Find("FX_Debris").rigidbody;
		Assert.Equal(new Vector3(0f, 0f, 5f), debris.velocity);
		Assert.Equal(2f, GameObject.Find("FX_LightMaterial").GetComponent<ActiveFX>()._matLight.GetFloat("_EmissivePower"));
		GameObject pooled = GameObject.Find("FX_PooledBlood");
		Host.SetAxis("HorizontalLook", 2f);
		Host.Step();
		Host.SetAxis("HorizontalLook", 0f);
		Assert.Equal(2f, GameObject.Find("ArthyaPreview").transform.eulerAngles.y, 3);
		Host.Run(2.1f);
		Assert.Null(GameObject.Find("FX_Sparks"));
		Assert.False(pooled.activeSelf);
		Assert.True(torch.isPlaying && torch.particleCount > 0);
		Assert.True(GameObject.Find("FX_Banner").animation.IsPlaying("BannerWave"));
		Assert.InRange(GameObject.Find("SkyDome").transform.eulerAngles.y, 0.2f, 1.1f);
		Assert.InRange(debris.transform.position.z, Scenes.SoundZ + 10f, Scenes.SoundZ + 11f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job36_DebugKeys_JFreeCamera_RightShiftAKills_NumberKeysSlideThePanels ()
	{
		GameObject player = Play();
		DNManager dn = DNManager.instance;
		Key(KeyCode.J);
		Assert.False(dn.mainCamera.activeSelf);
		Assert.True(dn.freeCamera.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Host.SetAxis("Mouse X", 1f);
		Host.Step();
		Host.SetAxis("Mouse X", 0f);
		Assert.Equal(15f, dn.freeCamera.transform.eulerAngles.y, 3);
		Key(KeyCode.J);
		Assert.True(dn.mainCamera.activeSelf);
		Assert.False(dn.freeCamera.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		player.transform.position = new Vector3(5f, 0f, 5f);
		player.GetComponent<lifeGauje>().hp = 50f;
		Host.SetKey(KeyCode.RightShift, true);
		Key(KeyCode.A);
		Host.SetKey(KeyCode.RightShift, false);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal(100f, player.GetComponent<lifeGauje>().hp);

		Host.Run(3.5f);
		Key(KeyCode.Alpha1);
		Host.Run(2.5f);
		ObjectifsImgHolder objectifs = Object.FindObjectOfType<ObjectifsImgHolder>();
		Assert.Equal(new Vector3(objectifs.viewPosX, objectifs.viewPosY, 0f), objectifs.transform.position);
		Assert.Equal(new Vector3(0.5f, 0.05f, 0f), GameObject.Find("IntroHolder").transform.position);
		Key(KeyCode.Alpha2);
		Host.Run(2.5f);
		Assert.Equal(1.5f, objectifs.transform.position.x, 3);
	}

	[Fact]
	public void Rules_ReenteringBeforeTheFadeOutCancelsThePause_Loop3dPausesAndResumes_GranulatorStopsOnExit ()
	{
		GameObject player = Play();
		Host.Run(1.5f);
		AudioSource trees = Source("Amb2d_ExteriorWithTrees/WindBase");
		Assert.True(trees.isPlaying);

		// Onto the cliff platform and off again within the fade-out: the trees never pause.
		Walk(player, 100f, 96f);
		Walk(player, 95f);
		Host.Run(2.5f);
		Assert.True(trees.isPlaying);
		Assert.False(Source("Amb2d_ExteriorStorm/WindStormy").isPlaying);

		// The waterfall loop plays within its max distance and resumes where it paused.
		AudioSource waterfall = Source("Loop_3dSound_Waterfall");
		Assert.Equal(3f, GameObject.Find("Loop_3dSound_Waterfall").GetComponent<SphereCollider>().radius);
		Walk(player, 174f, 169f);
		Host.Run(1f);
		Assert.True(waterfall.isPlaying);
		Walk(player, 169f);
		float t = waterfall.time;
		Host.Run(1f);
		Assert.False(waterfall.isPlaying);
		Assert.Equal(t, waterfall.time);
		Walk(player, 174f);
		Assert.True(waterfall.isPlaying);
		Assert.InRange(waterfall.time, t, t + 0.2f);
		Walk(player, 169f);

		// The birds granulate only while she is in their zone.
		AudioSource birds = Source("Granulator_Birds");
		Walk(player, 165f);
		Host.Run(3f);
		Assert.StartsWith("Bird", birds.lastPlayedOneShot.name);
		Walk(player, 160f);
		Host.Run(1f);
		Assert.False(birds.isPlaying);
		AudioClip last = birds.lastPlayedOneShot;
		Host.Run(3f);
		Assert.False(birds.isPlaying);
		Assert.Same(last, birds.lastPlayedOneShot);
	}

	[Fact]
	public void Rules_NoCombatMusicOnTheBridge_AndCombatMusicStopsTheZoneMusic ()
	{
		GameObject player = Play();
		FightMusicPlayer fight = FightMusicPlayer.instance;
		Walk(player, 132.5f, 127.5f);
		fight.SetStatusFight(true);
		Host.Run(0.5f);
		Assert.False(fight._isPlayingMusic);

		// Into the third zone while the fight goes on: the combat music stops its music.
		Walk(player, 92f, 87.5f);
		Host.Run(2.5f);
		Assert.True(fight._isPlayingMusic);
		Assert.False(MusicAmbientLD3.instance.audio.isPlaying);

		// Once it is over, a fight in the cave stops the cave music.
		Host.Run(3f);
		Assert.False(fight._isPlayingMusic);
		Walk(player, 72f, 67.5f);
		fight.SetStatusFight(true);
		Host.Run(2.5f);
		Assert.True(fight._isPlayingMusic);
		Assert.False(Source("MusicAmbientCave").isPlaying);
	}
}
