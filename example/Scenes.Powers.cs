/*
 * Adds the powers to an already built main scene. It looks up "Player", "Main Camera" and
 * "LightBombGauge" and uses them without null checks. They must therefore exist, along with the
 * player's DashFX, LightShot, LightShotSpawn and Rune children and its ShootManager and
 * lightBombManager components. The method then builds the crystal with its HUD and warps, the
 * day/night lighting, the dash extras, the attack settings and the light bomb, wiring each
 * component to objects made just before it. The monostun sound prefab is kept in a static field
 * for other parts of Scenes.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Reading r.material gives this renderer its own material instance, so the colour set here
	/// does not change other renderers.
	/// </summary>
	static Renderer Tinted (GameObject go, string property, Color color)
	{
		Renderer r = Add<Renderer>(go);
		r.material.SetColor(property, color);
		return r;
	}

	// A trigger volume out of the rays' way (Dash and ShootManager cast rays that, as in Unity 4, hit triggers).
	static GameObject Trigger (GameObject go, Vector3 size)
	{
		go.layer = LayerMask.NameToLayer("Ignore Raycast");
		Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = size; });
		return go;
	}

	// ---- 3: Main (powers: crystal, day/night, dash extras, attacks, light bomb) ----

	static void MainPowers ()
	{
		GameObject player = GameObject.Find("Player");
		GameObject camera = GameObject.Find("Main Camera");
		int ignore = LayerMask.NameToLayer("Ignore Raycast");

		// The crystal, its warp points (0 beside the start, off screen centre), its sounds and charge HUD
		GameObject cristal = Obj("Cristal", null, new Vector3(3f, 1.5f, 0f));
		cristal.layer = ignore;
		// A trigger sphere of radius 4 around (3, 1.5, 0), on Ignore Raycast like the Trigger
		// helper's boxes.
		Add<SphereCollider>(cristal, c => { c.isTrigger = true; c.radius = 4f; });
		Animation crystalAnim = Add<Animation>(Obj("Crystal_Anim", Obj("Crystal", cristal)));
		AnimationClip take = Clip("Take 001", 2f);
		take.wrapMode = WrapMode.Loop;
		crystalAnim.clip = take;
		GameObject hud = Host.Prefab("CristalHUD");
		GuiTexture("ChargeLight", hud);
		GuiTexture("ChargeDark", hud);
		// Requested with a GUITexture because the next line reads gauge.guiTexture.
		GameObject gauge = Host.Prefab("ChargeGauge", typeof(GUITexture));
		gauge.guiTexture.pixelInset = new Rect(0f, 0f, 128f, 128f);
		Add<KeepButtonPushed>(gauge, k => k.circularTextures = Texs("ChargeCircle", 12));
		Add<CristalHUD>(hud, h => h.chargeGauge = gauge);
		GameObject sounds = Host.Prefab("CristalSounds");
		Add<SfxCrystal>(sounds, s =>
		{
			s.chargeSource = Audio(sounds, Sound("CristalCharge", 3f), true); s.fadeOutTime = 1f;
			s.releaseSource = Audio(sounds); s.releaseSounds = Sounds("CristalRelease");
		});
		Add<Cristal>(cristal, c =>
		{
			// The crystal starts empty; cristalFX lists the dark effect first, then the light one.
			c.isEmpty = true;
			c.cristalSounds = sounds;
			c.cristalHUD = hud;
			c.cristalFX = new[] { Obj("FX_CristalDark", cristal), Obj("FX_CristalLight", cristal) };
			c.cristalWarps.Add(Obj("CristalWarp0", null, new Vector3(3f, 0f, 0f)));
			// Warp 0 sits under the crystal at (3, 0, 0); warps 1 to 6 go to x = 100 at z = 20
			// times i, so warp 3 is at (100, 0, 60) and warp 6 at (100, 0, 120).
			for (int i = 1; i < 7; i++)
				c.cristalWarps.Add(Obj("CristalWarp" + i, null, new Vector3(100f, 0f, 20f * i)));
		});

		// Day and night: ambient light and fog, sky spheres, zone lights, braziers, god rays, ambient light groups
		Add<GlobalFog>(camera);
		GameObject freeCamera = Obj("FreeCamera", null, new Vector3(0f, 10f, -10f));
		Add<Camera>(freeCamera);
		freeCamera.SetActive(false);
		GameObject dayNight = Obj("DayNight");
		// Each call makes a DayNight child with a LightManager and a 2 second transition; it runs
		// six times, for the plain, Caverne and LD3 day and night sets.
		Func<string, LightManager> zone = n => Add<LightManager>(Obj(n, dayNight), m => m._timerTransition = 2f);
		LightManager day = zone("DayLights"), night = zone("NightLights");
		// Only the Sun is marked active at start; the Moon keeps the component's default.
		Add<DayNightLight>(Obj("Sun", day.gameObject), l => { l._light = Add<Light>(l.gameObject, s => s.intensity = 1.5f); l.isActivate = true; });
		Add<DayNightLight>(Obj("Moon", night.gameObject), l => l._light = Add<Light>(l.gameObject, s => s.intensity = 0.8f));
		GameObject fireSfx = Host.Prefab("BraseroSfx");
		Add<SfxFire>(fireSfx, f =>
		{
			f.fireOnSource = Audio(fireSfx); f.fireOnSounds = Sounds("FireOn");
			f.fireLoopSource = Audio(fireSfx, Sound("FireLoop", 2f), true); f.fadeInTime = 1f;
		});
		// The brazier hangs under the night lights with a 4 by 3 by 4 trigger box, and gets the
		// fire sound prefab built just above.
		GameObject brasero = Trigger(Obj("Brasero", night.gameObject, new Vector3(-4f, 0f, -4f)), new Vector3(4f, 3f, 4f));
		Add<DayNightFX>(brasero, f => { f._fx = Add<PKFxFX>(brasero); f.BraseroSfxGO = fireSfx; f._porcActivation = 25f; });
		GameObject rays = Obj("GodRays", day.gameObject);
		for (int i = 0; i < 2; i++)
			Tinted(Obj("GodRay" + i, rays), "_TintColor", new Color(1f, 0.9f, 0.6f, 0.6f));
		Add<DayNightGodRay>(rays, g => g.isActivate = true);
		GameObject icy = Obj("IcyRocks", dayNight);
		Add<Renderer>(icy).material.SetFloat("_Emission", 2f);
		GameObject skyDay = Obj("SkyDay", dayNight), skyNight = Obj("SkyNight", dayNight);
		Tinted(skyDay, "_Color", new Color(0.5f, 0.7f, 1f, 1f));
		Tinted(skyNight, "_Color", new Color(0.1f, 0.1f, 0.3f, 1f));
		Add<GameAmbiance>(dayNight, a => { a.daySphere = skyDay; a.nightSphere = skyNight; a.transitionDuration = 2f; });
		Add<DNManager>(dayNight, d =>
		{
			d._dayLight = new Color(0.6f, 0.6f, 0.6f, 1f); d._nightLight = new Color(0.1f, 0.1f, 0.25f, 1f);
			d._colorFogDay = new Color(0.8f, 0.8f, 0.9f, 1f); d._colorFogNight = new Color(0.05f, 0.05f, 0.15f, 1f);
			d._dayManager = day; d._nightManager = night;
			d._dayCaverneManager = zone("DayCaverneLights"); d._nightCaverneManager = zone("NightCaverneLights");
			d._dayLD3Manager = zone("DayLD3Lights"); d._nightLD3Manager = zone("NightLD3Lights");
			// The icy shader component goes on IcyRocks, whose renderer had _Emission set to 2
			// above.
			d.icyShader = Add<UpdateIcyShader>(icy);
			d._mainCamera = d.mainCamera = camera; d.freeCamera = freeCamera;
		});
		GameObject ambient = Obj("AmbientLights", dayNight);
		Add<Light>(Obj("AmbientLight0", ambient));
		Add<DayNightManager>(dayNight, m =>
		{
			m.objectsToDesactivate = new[] { Obj("DayOnly", dayNight) };
			// A single group: the lights under AmbientLights hold white at intensity 1 for day and
			// a dark blue at 0.3 for night, with speed 0.1.
			m.lightGroups = new[] { new DayNightManager.LightGroup { groupName = "Ambient", speed = 0.1f, dayColor = Color.white, nightColor = new Color(0.2f, 0.2f, 0.5f, 1f), dayIntensity = 1f, nightIntensity = 0.3f, lightParent = ambient } };
		});

		// Dash extras: the effect on enemies around her, a no-gravity zone, the climb prompt and a climbable wall
		Add<DashEffect>(player.transform.FindChild("DashFX").gameObject, d => { d.radius = 3f; d.enemiesMask = LayerMask.GetMask("Enemy"); d.damagesPerTick = 1f; });
		Add<GravityDash>(Trigger(Obj("NoGravityZone", null, new Vector3(-40f, 5f, 0f)), new Vector3(10f, 10f, 10f)), g => g._noGravity = true);
		GameObject prompt = GuiTexture("ClimbPrompt").gameObject;
		GuiText("GUI Text", prompt, "Climb");
		Add<TextureSwitch>(prompt, t => { t.btnA = Tex("BtnA"); t.btnAFat = Tex("BtnAFat"); t.player = player; });
		GameObject wall = Obj("ClimbWall", "climbable", null, new Vector3(20f, 1.5f, 4f));
		// Scaled to 4 by 3 by 0.5 around (20, 1.5, 4); the detector's box, 3 deep and centred at z
		// = 2.5, reaches from z = 1 to z = 4, the wall's centre plane.
		wall.transform.localScale = new Vector3(4f, 3f, 0.5f);
		wall.layer = LayerMask.NameToLayer("LD");
		Add<BoxCollider>(wall);
		Add<Renderer>(wall);
		Add<ClimbDetector>(Trigger(Obj("ClimbDetector", null, new Vector3(20f, 1f, 2.5f)), new Vector3(4f, 2f, 3f)));

		// Attacks: the light shot hurts what it overlaps, its particles follow the spawn point; dark burst prefabs
		GameObject lightShot = player.transform.FindChild("LightShot").gameObject;
		lightShot.transform.localPosition = new Vector3(0f, 1f, 4f);
		Add<SphereCollider>(lightShot, c => { c.isTrigger = true; c.radius = 3f; });
		// A kinematic Rigidbody lets the trigger report overlaps while it moves with the player,
		// with no gravity or forces acting on it.
		Add<Rigidbody>(lightShot, r => { r.isKinematic = true; r.useGravity = false; });
		Add<AttackLightDamages>(lightShot);
		Add<ReplacePosition>(Obj("LightParticles", lightShot), r => { Add<ParticleSystem>(r.gameObject); r.spawnPosition = player.transform.FindChild("LightShotSpawn"); r.attack = ReplacePosition.AttackType.Jour; });
		ShootManager shoot = player.GetComponent<ShootManager>();
		shoot.damageLightPerTick = 0.5f; // per physics step while inside the shot
		// What hides an enemy from the centre ray: walls, not the ground its feet stand on (the lock-on camera looks at them).
		shoot.enemyLayer = LayerMask.GetMask("Default");
		shoot.darkBoom = Host.Prefab("DarkBoom");
		shoot.signeDeflagration = Host.Prefab("SigneDeflagration");
		shoot.ftueDarkBurstSignal = Host.Prefab("FtueDarkBurstSignal");
		// One Rune child serves as both the dark and the light rune.
		shoot.runeDark = shoot.runeLight = player.transform.FindChild("Rune").gameObject;

		// The light bomb: prefabs with their explosion sound, the gauge's three slots, a light barrage
		GameObject bombSfx = Host.Prefab("SfxLightBomb");
		Audio(bombSfx);
		Add<SfxLightBomb>(bombSfx, s => s.lightBombExplosionAssets = Sounds("LightBomb"));
		// Both bomb prefabs get the same layers and the same explosion sound object, and each
		// removes itself after 1 second.
		Func<string, GameObject> bomb = n =>
		{
			GameObject b = Host.Prefab(n);
			Add<LightExplosionBehaviour>(b, e => { e.EnemiesLayer = LayerMask.GetMask("Enemy"); e.LightBarrageLayer = LayerMask.GetMask("LightBarrage"); e._SFXLightBomb = bombSfx; });
			Add<DestroyAfterDelay>(b, d => d.delay = 1f);
			return b;
		};
		lightBombManager bombs = player.GetComponent<lightBombManager>();
		bombs.lightBombPrefab = bomb("LightBomb");
		bombs.lightBombSmallPrefab = bomb("LightBombSmall");
		bombs.lightBombProjectionPrefab = Host.Prefab("LightBombProjection");
		GameObject gaugeHud = GameObject.Find("LightBombGauge");
		LightBombGauge bombGauge = gaugeHud.GetComponent<LightBombGauge>();
		bombGauge.qte1 = bombGauge.qte2 = bombGauge.qte3 = 100f;
		for (int i = 1; i <= 3; i++)
		{
			// A for loop reuses one variable, so each callback captures its own copy; a callback
			// run after the loop would otherwise read 4.
			int slot = i;
			// Slots 1 to 3 sit at x offsets 90, 180 and 270, each 83 by 16.
			Add<LightBombSlot>(Obj("LightBombSlot" + i, gaugeHud), s => { s.slot = slot; s.mytexture = Tex("LightBombSlot", 256, 16); s.offset = new Vector2(90f * slot, -40f); s.size = new Vector2(83f, 16f); });
		}
		GameObject barrage = Obj("LightBarrage", null, new Vector3(-6f, 1.5f, 0f));
		barrage.layer = LayerMask.NameToLayer("LightBarrage");
		// The barrage body is a solid 0.5 by 3 by 4 box on the LightBarrage layer, the layer the
		// bomb explosions receive as LightBarrageLayer.
		Add<BoxCollider>(barrage, c => c.size = new Vector3(0.5f, 3f, 4f));
		Obj("FX wall", barrage);
		// The damage box is a slightly thicker trigger, 1 by 3 by 4, on Ignore Raycast.
		Add<LightBarrageDamages>(Trigger(Obj("CollisionBox", barrage, new Vector3(-6f, 1.5f, 0f)), new Vector3(1f, 3f, 4f)), l => { l.damagesToPlayer = 10f; l.durationHide = 3f; });

		// The mono stun's mark on the enemies (Scenes.Enemies) carries Monostun, which spawns this sound where it shows
		MonostunSfx = Host.Prefab("SfxMonostun");
		Audio(MonostunSfx);
		// Reuses SfxLightBomb with the Monostun clips, on the AudioSource added just before.
		Add<SfxLightBomb>(MonostunSfx, s => s.lightBombExplosionAssets = Sounds("Monostun"));
	}

	static GameObject MonostunSfx;
}
