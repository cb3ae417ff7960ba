/*
 * Builds the Main scene's enemies and what they share: sound prefabs, bullets, death and blood FX,
 * covers, the older AIs, the encounter zones and the debug spawner's four templates. MainEnemies
 * is the entry point. It first fills the static s_ fields and the shot prefabs, then calls Melee,
 * Ranged and OldEnemy, which read those fields. Each enemy is assembled from the same parts:
 * EnemyRoot gives the collider and NavMeshAgent, EnemyModel the clips, Rig the bone chain and FX,
 * EnemyLife the LifeBar. The spots are far apart so each group can be reached on its own by moving
 * the heroine there.
 */
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// Where the enemies stand, away from the heroine's start (0,0,0): tests move her to them.
	public static readonly Vector3 MeleeSpot = new Vector3(60f, 0f, 0f), RangedSpot = new Vector3(60f, 0f, -40f);
	/// <summary>
	/// The older AIs sit on the -x side of the map, 60 units from the start, so they stay out of
	/// the first fight at +x.
	/// </summary>
	public static readonly Vector3 OldCreepSpot = new Vector3(-60f, 0f, 0f), OldCasterSpot = new Vector3(-60f, 0f, -30f), OldIaDistSpot = new Vector3(-60f, 0f, 30f), OldGuardSpot = new Vector3(-60f, 0f, -60f);
	/// <summary>
	/// GuardPoint is 15 units in -x from OldGuardSpot, the point the guard is sent to when the
	/// EnemyDestinationSetter zone fires.
	/// </summary>
	public static readonly Vector3 TriggerAISpot = new Vector3(0f, 0f, -30f), DestinationSetterSpot = new Vector3(-30f, 0f, -60f), GuardPoint = new Vector3(-75f, 0f, -60f);
	// The heroine's shots of the older game (ShotManager): nothing in the scripts fires them, tests instantiate them.
	public static GameObject DarkShot, LightShot;

	/// <summary>
	/// Names for the model objects under each enemy root. The melee and older creep enemies share
	/// one, and the ranged and caster enemies share the other.
	/// </summary>
	const string CacModel = "Ennemi_Cac_Pose_Neutre_V1", DistModel = "Ennemi_Distance_Pose_Neutre_V1";
	/// <summary>
	/// Rig splits these slash-separated paths and nests one object per segment, ending at the chest
	/// bone.
	/// </summary>
	const string CacRig = "ENNEMI_CAC_SKELETON/ENNEMI_CAC_C_root_jnt/ENNEMI_CAC_C_midSpine_jnt/ENNEMI_CAC_C_chest_jnt";
	const string DistRig = "ENNEMI_RANGE/ENNEMI_DISTANCE_SKLTN/ENNEMI_DISTANCE_C_Root_jnt/ENNEMI_DISTANCE_C_MidSpine_jnt/ENNEMI_DISTANCE_C_Chest_jnt";
	/// <summary>
	/// Set by MainEnemies before any enemy is built, and read by the enemy builders.
	/// </summary>
	static GameObject s_cacSounds, s_distSounds, s_darkBullet, s_lightBullet, s_deathFx;

	/// <summary>
	/// Same as Clip, but set to repeat. Used for idle, walk, run, stun and lock.
	/// </summary>
	static AnimationClip LoopClip (string name, float length)
	{
		AnimationClip c = Clip(name, length);
		c.wrapMode = WrapMode.Loop;
		return c;
	}

	/// <summary>
	/// Obj plus a local offset, so the offset is relative to the parent. It defaults to the
	/// parent's own position.
	/// </summary>
	static GameObject Part (string name, GameObject parent, Vector3 local = default(Vector3))
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = local;
		return go;
	}

	// The animated model: LaunchAnim's clips; the attack clip carries the shooting event, if any.
	static LaunchAnim EnemyModel (GameObject holder, string kind, bool creep, params AnimationEvent[] attack)
	{
		// The Animation goes on the holder, so clip events are sent to the holder's components.
		// The Ranged model carries AnimEvents, and the caster passes its root, which carries
		// EnemyIA.
		Animation anim = Add<Animation>(holder);
		return Add<LaunchAnim>(holder, l =>
		{
			l.isCreep = creep;
			l.idleAnim = LoopClip(kind + "_idle", 2f); l.walkAnim = LoopClip(kind + "_walk", 1f); l.runAnim = LoopClip(kind + "_run", 0.7f);
			// Only a creep gets its own right attack. A ranged enemy reuses the left clip, so both
			// fields hold the one clip that carries the shooting event.
			l.atkLeftAnim = Clip(kind + "_atkLeft", 1.3f, attack); l.atkRightAnim = creep ? Clip(kind + "_atkRight", 1.3f) : l.atkLeftAnim;
			l.jumpAnim = Clip(kind + "_jump", 0.7f); l.stunAnim = LoopClip(kind + "_stun", 1f); l.lockAnim = LoopClip(kind + "_lock", 1f);
			// Every clip is registered under its own name, so lookups by clip name find it. A
			// ranged enemy's shared attack clip is added twice under the same name.
			foreach (AnimationClip c in new[] { l.idleAnim, l.walkAnim, l.runAnim, l.atkLeftAnim, l.atkRightAnim, l.jumpAnim, l.stunAnim, l.lockAnim })
				anim.AddClip(c, c.name);
			// The idle clip is the default clip the Animation component starts from.
			anim.clip = l.idleAnim;
		});
	}

	// The rig bones down to the chest, with the two power FX the scripts look up by path.
	static void Rig (GameObject model, string path)
	{
		// Walks down the path, nesting each new bone under the last. "A/B/C" gives model→A→B→C,
		// and the two FX objects hang under C.
		GameObject at = model;
		foreach (string bone in path.Split('/'))
			at = Obj(bone, at);
		Obj("fx tir nuit", at);
		// The stun FX gets its Monostun and sound first, then the object is deactivated, so it
		// stays hidden until something turns it on.
		Add<Monostun>(Obj("Fx stun mono cible", at), m => m._SFXLightBomb = MonostunSfx).gameObject.SetActive(false); // Powers: its sound when it shows
	}

	static GameObject EnemyRoot (string name, bool prefab, string tag = "Enemy")
	{
		// The spawner templates pass prefab = true and go through Host.Prefab. Every other enemy
		// is built as a plain scene object.
		GameObject e = prefab ? Host.Prefab(name) : Obj(name);
		e.tag = tag;
		// All enemies share the "Enemy" layer, whatever their tag. OldIaDist passes "Untagged" but
		// keeps this layer.
		e.layer = LayerMask.NameToLayer("Enemy");
		// Centre one unit up, so the capsule sits on the ground rather than half below the root.
		Add<CapsuleCollider>(e, c => c.center = Vector3.up);
		Add<NavMeshAgent>(e, n => n.speed = 2f);
		// Checks the sixth character of the name. "EnemyCac…" has 'C' there and gets no Cube.
		// "EnemyDist…", "OldCreep…", "OldCaster…" and "OldIaDist" get one. A name shorter than six
		// characters throws.
		if (name[5] != 'C')
			Part("Cube", e, Vector3.up); // ShootManager aims at a non-melee enemy through it
		return e;
	}

	static PKFxFX SlowFx (GameObject e) { return Add<PKFxFX>(Obj("FX_Slow", e)); }

	/// <summary>
	/// Each enemy starts at 100 health with a damage multiplier of 2, and shares the one death FX
	/// prefab.
	/// </summary>
	static LifeBar EnemyLife (GameObject e) { return Add<LifeBar>(e, l => { l.health = 100f; l.fxDeath = s_deathFx; l.damageMultiplicator = 2f; }); }

	// A swing's trigger, off until the AI swings; its two swing clips.
	static GameObject Sword (GameObject e, bool dark, out AnimationClip horizontal, out AnimationClip vertical)
	{
		GameObject sword = Part("Sword", e, new Vector3(0f, 1f, 0.8f));
		// The trigger box starts disabled, so the sword hurts nothing until it is switched on.
		Add<BoxCollider>(sword, b => { b.isTrigger = true; b.size = new Vector3(0.3f, 0.3f, 1.2f); b.enabled = false; });
		Animation anim = Add<Animation>(sword);
		anim.AddClip(horizontal = Clip("Sword_horizontal", 0.8f), "Sword_horizontal");
		// The two clips are handed back through the out parameters so the AI can name which swing
		// to play.
		anim.AddClip(vertical = Clip("Sword_vertical", 0.8f), "Sword_vertical");
		Add<cacAttackEnemy>(sword, a => a.isDarkShot = dark);
		return sword;
	}

	static GameObject CoverPoint (string name, Vector3 at, GameObject parent = null)
	{
		// Tagged "Cover". The 2-unit trigger cube marks where an enemy takes cover.
		GameObject c = Obj(name, "Cover", parent, at);
		Add<BoxCollider>(c, b => { b.isTrigger = true; b.size = new Vector3(2f, 2f, 2f); });
		Add<Cover>(c);
		return c;
	}

	// Melee enemy: IACac brain, Cac controller, LifeBar, the model under it and the sword.
	static GameObject Melee (string name, Vector3 at, bool prefab, bool dark, params GameObject[] covers)
	{
		GameObject e = EnemyRoot(name, prefab);
		GameObject model = Obj(CacModel, e);
		// The melee model is a creep, so it gets a separate right attack, and its clips carry no
		// event.
		EnemyModel(model, "Cac", true);
		Rig(model, CacRig);
		AnimationClip h, v;
		GameObject sword = Sword(e, dark, out h, out v);
		// Waypoints is an empty array, not null, so the melee enemy has no patrol route.
		Add<IACac>(e, a => { a.covers = covers; a.waypoints = new Waypoint[0]; a.sword = sword; a.horizontalAttack = h; a.verticalAttack = v; });
		Add<Cac>(e, c => { c.CacSounds = s_cacSounds; c.slowFx = SlowFx(e); });
		EnemyLife(e);
		e.transform.position = at;
		return e;
	}

	// Ranged enemy: IADistance brain, EnemyDist controller, LifeBar, the model whose shot clip fires the bullet.
	static GameObject Ranged (string name, Vector3 at, bool prefab, bool dark, params GameObject[] covers)
	{
		GameObject e = EnemyRoot(name, prefab);
		GameObject model = Obj(DistModel, e);
		// The shooting event fires 0.6 s into the 1.3 s attack clip, and AnimEvents on the same
		// model receives it.
		EnemyModel(model, "Dist", false, Event("CreateBulletDistEnemy", 0.6f));
		Add<AnimEvents>(model);
		Rig(model, DistRig);
		// The bullet spawn point sits 1.5 up and 0.6 in front of the root.
		GameObject shooter = Part("Shooter", e, new Vector3(0f, 1.5f, 0.6f));
		// The dark flag picks the bullet prefab, and the sight mask covers Default and LD. Bullets
		// on layer 2 are outside that mask.
		Add<IADistance>(e, a => { a.covers = covers; a.waypoints = new Waypoint[0]; a.shooter = shooter; a.enemyShot = dark ? s_darkBullet : s_lightBullet; a.layers = LayerMask.GetMask("Default", "LD"); });
		Add<EnemyDist>(e, d => { d.DistSounds = s_distSounds; d.slowFx = SlowFx(e); });
		EnemyLife(e);
		e.transform.position = at;
		return e;
	}

	static GameObject Bullet (string name, bool dark, GameObject sfx)
	{
		GameObject b = Host.Prefab(name);
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		b.layer = 2; // Ignore Raycast: the shooters' sight rays pass their own bullets
		Add<SphereCollider>(b, s => { s.isTrigger = true; s.radius = 0.3f; });
		// Kinematic with no gravity, so MoveThis drives the bullet and the Rigidbody only lets its
		// trigger collider report hits.
		Add<Rigidbody>(b, r => { r.isKinematic = true; r.useGravity = false; });
		Add<MoveThis>(b);
		Add<enemyBulletScript>(b, s => { s.isDarkShot = dark; s.SfxShot = sfx; });
		return b;
	}

	static GameObject PlayerShot (string name, GameObject feedback)
	{
		GameObject s = Host.Prefab(name);
		// Also on Ignore Raycast, like the enemy bullets.
		s.layer = 2;
		Add<SphereCollider>(s, c => { c.isTrigger = true; c.radius = 0.3f; });
		Add<Rigidbody>(s, r => { r.isKinematic = true; r.useGravity = false; });
		// Player shots travel forward at 30 units per second, faster than the enemy bullets, which
		// keep MoveThis's own speed.
		Add<MoveThis>(s, m => m.translationSpeedZ = 30f);
		Add<ShotManager>(s, m => { m.dammage = 10f; m.dammageBalanceCoef = 1f; m.feedbackDegat = feedback; });
		return s;
	}

	// Older AI (EnemyIA): a Creep with its model and sword, or a Caster whose own clip event shoots.
	static GameObject OldEnemy (string name, Vector3 at, EnemyIA.EnemyType type, GameObject covers, params Vector3[] path)
	{
		bool creep = type == EnemyIA.EnemyType.Creep;
		GameObject e = EnemyRoot(name, false);
		GameObject model = Obj(creep ? CacModel : DistModel, e);
		Rig(model, creep ? CacRig : DistRig);
		// A creep's Animation goes on its model object. A caster's goes on the root, so the
		// "AttackDistance" event reaches the root's components, and its model holds only the rig.
		LaunchAnim anim = creep ? EnemyModel(model, "OldCac", true) : EnemyModel(e, "OldDist", false, Event("AttackDistance", 0.6f));
		AnimationClip h = null, v = null;
		// Only creeps get a sword. Casters leave sword, h and v null.
		GameObject sword = creep ? Sword(e, true, out h, out v) : null;
		GameObject shooter = Part("Shooter", e, new Vector3(0f, 1.5f, 0.6f));
		Add<EnemyIA>(e, a =>
		{
			// enemyAnimator is the object holding the Animation: the model for a creep, the root
			// for a caster.
			a.enemyType = type; a.animManager = anim; a.enemyAnimator = anim.gameObject; a.slowFx = SlowFx(e);
			a.CasterNormalSpeed = 2f; a.CasterRunSpeed = 4f; a.CasterSlowSpeed = 1f;
			a.CreepNormalSpeed = 2f; a.CreepRunSpeed = 6f; a.CreepRunSpeedJump = 12f; a.CreepSlowSpeed = 1f;
			a.sword = sword; a.horizontalAttack = h; a.verticalAttack = v; a.shooter = shooter; a.enemyShot = s_darkBullet; a.covers = covers;
			// Keeps 3 units from the heroine as a creep and 15 as a caster.
			a.distancePlayer = creep ? 3f : 15f;
			// One root-level "Waypoint" object per path point, with a 1 s stay at each. With no
			// points, both arrays are empty.
			a.walkPath = path.Select(p => Obj("Waypoint", null, p).transform).ToArray();
			a.stayTime = path.Select(p => 1f).ToArray();
		});
		EnemyLife(e);
		e.transform.position = at;
		return e;
	}

	static GameObject EnemyZone (string name, Vector3 at)
	{
		GameObject z = Obj(name, null, at);
		// The box's centre is raised 2, so the 4-high box spans ground level to 4 up over a 6×6
		// area.
		Add<BoxCollider>(z, b => { b.isTrigger = true; b.size = new Vector3(6f, 4f, 6f); b.center = new Vector3(0f, 2f, 0f); });
		return z;
	}

	static void MainEnemies ()
	{
		// Shared prefabs: sounds, bullets, blood and death FX
		s_cacSounds = Host.Prefab("Sfx_EnemyCacSounds");
		Add<Sfx_EnemyCacSounds>(s_cacSounds, s =>
		{
			s.voiceSource = Audio(s_cacSounds); s.sfxSource = Audio(s_cacSounds);
			s.callSounds = Sounds("CacCall"); s.attackSounds = Sounds("CacAttack"); s.disparitionSounds = Sounds("CacDisparition");
		});
		s_distSounds = Host.Prefab("SfxEnemyDistance");
		Add<SfxEnemyDistance>(s_distSounds, s =>
		{
			s.deathSource = Audio(s_distSounds); s.disparitionSource = Audio(s_distSounds);
			s.deathSounds = Sounds("DistDeath"); s.disparitionSounds = Sounds("DistDisparition");
		});
		GameObject shotSfx = Host.Prefab("SfxShootEnemyDistance");
		Audio(shotSfx);
		Add<SfxShootEnemyDistance>(shotSfx, s => { s.shootSounds = Sounds("DistShoot"); s.impactSounds = Sounds("DistImpact"); });
		s_darkBullet = Bullet("EnemyBulletDark", true, shotSfx);
		s_lightBullet = Bullet("EnemyBulletLight", false, shotSfx);
		s_deathFx = Host.Prefab("FX_EnemyDeath");
		Add<DestroyAfterDelay>(s_deathFx, d => d.delay = 3f);
		GameObject blood = Host.Prefab("FX_Blood");
		// Blood FX is pooled. DestroyAfterDelay is told it is pooled, and the pool starts with 5
		// and may grow.
		Add<DestroyAfterDelay>(blood, d => { d.delay = 1f; d.pooledObject = true; });
		Add<BloodPooler>(Obj("BloodPooler"), b => { b.objectToPool = blood; b.poolAmount = 5f; b.canGrow = true; });

		// The melee and the ranged enemy of the first fight, with their covers
		GameObject[] cacCovers = { CoverPoint("CoverCac0", MeleeSpot + new Vector3(10f, 0f, 10f)), CoverPoint("CoverCac1", MeleeSpot + new Vector3(10f, 0f, -10f)) };
		GameObject[] distCovers = { CoverPoint("CoverDist0", RangedSpot + new Vector3(12f, 0f, 0f)), CoverPoint("CoverDist1", RangedSpot + new Vector3(-12f, 0f, 0f)) };
		// The first fight's enemies are dark, and each gets its own pair of covers 10 or 12 units
		// to the side.
		Melee("EnemyCac", MeleeSpot, false, true, cacCovers);
		Ranged("EnemyDist", RangedSpot, false, true, distCovers);

		// The older AIs, on their own side of the map
		GameObject feedback = Host.Prefab("FeedbackDegat");
		Add<DestroyAfterDelay>(feedback, d => d.delay = 1f);
		DarkShot = PlayerShot("darkShot", feedback);
		LightShot = PlayerShot("lightShot", feedback);
		GameObject oldCovers = Obj("OldCovers");
		// The caster's cover is an "OldCover" tagged "Cover" with two point children 3 units
		// either side. The parent "OldCovers" is what the AIs receive.
		GameObject oldCover = Obj("OldCover", "Cover", oldCovers, OldCasterSpot + new Vector3(-15f, 0f, 0f));
		Obj("OldCoverPoint0", oldCover, OldCasterSpot + new Vector3(-15f, 0f, 3f));
		Obj("OldCoverPoint1", oldCover, OldCasterSpot + new Vector3(-15f, 0f, -3f));
		// The light creep patrols between two points 6 units in front of and behind its spot.
		OldEnemy("OldCreepLight", OldCreepSpot, EnemyIA.EnemyType.Creep, null, OldCreepSpot + new Vector3(0f, 0f, 6f), OldCreepSpot + new Vector3(0f, 0f, -6f));
		OldEnemy("OldCasterOmbre", OldCasterSpot, EnemyIA.EnemyType.Caster, oldCovers);
		GameObject guard = OldEnemy("OldCreepGuard", OldGuardSpot, EnemyIA.EnemyType.Creep, null);
		// Faces -x, toward GuardPoint 15 units away.
		guard.transform.rotation = Quaternion.LookRotation(Vector3.left);
		GameObject iaDist = EnemyRoot("OldIaDist", false, "Untagged");
		GameObject stunText = Obj("StunTXT", iaDist);
		// The stun label starts hidden.
		stunText.SetActive(false);
		GameObject iaShooter = Part("Shooter", iaDist, new Vector3(0f, 1.5f, 0.6f));
		Add<IaDIST>(iaDist, a =>
		{
			a.StunTXT = stunText; a.shooter = iaShooter; a.enemyShot = s_darkBullet; a.covers = oldCovers; a.slowFx = SlowFx(iaDist);
			a.distancePlayer = 20f; a.berserkTime = 3f; a.berserkCoefSpeed = 2f; a.slowCoefSpeed = 4f; a.slowTime = 3f;
			a.walkPath = new Transform[0]; a.stayTime = new float[0];
		});
		EnemyLife(iaDist);
		iaDist.transform.position = OldIaDistSpot;

		// Encounters: a zone that shows the next enemy, one that sends the guard to its point
		GameObject[] zoneCovers = { CoverPoint("CoverZone0", new Vector3(10f, 0f, -80f)), CoverPoint("CoverZone1", new Vector3(-10f, 0f, -80f)) };
		GameObject zoneCac = Melee("EnemyCacZone", new Vector3(0f, 0f, -70f), false, true, zoneCovers);
		GameObject zoneDist = Ranged("EnemyDistZone", new Vector3(0f, 0f, -75f), false, true, zoneCovers);
		// The ranged zone enemy starts inactive. AIManager holds both zone enemies, and TriggerAI
		// at TriggerAISpot drives it.
		zoneDist.SetActive(false);
		AIManager ai = Add<AIManager>(Obj("AIManager"), m => m.Enemies = new[] { zoneCac, zoneDist });
		Add<TriggerAI>(EnemyZone("TriggerAI", TriggerAISpot), t => t.aiManager = ai);
		Add<EnemyDestinationSetter>(EnemyZone("EnemyDestinationSetter", DestinationSetterSpot), d => { d.enemies = new[] { guard }; d.pointsToGo = new[] { Obj("GuardPoint", null, GuardPoint).transform }; });

		// The d-pad debug spawner and its four kinds, spawned at the heroine's aim marker (covers: the first fight's)
		Add<instantiateEnemy>(Obj("EnemySpawner"), s =>
		{
			// This finds the heroine's aim marker by name. MainScene creates it before calling
			// MainEnemies, and Find returns only an active object.
			s.feedBackRaycast = GameObject.Find("New Game Object");
			// The four templates are built inactive-free at the origin from prefabs. They share
			// the first fight's covers, and dark/light differ only in the dark flag.
			s.cacOmbre = Melee("EnemyCacOmbre", Vector3.zero, true, true, cacCovers);
			s.cacLumiere = Melee("EnemyCacLumiere", Vector3.zero, true, false, cacCovers);
			s.distOmbre = Ranged("EnemyDistOmbre", Vector3.zero, true, true, distCovers);
			s.distLumiere = Ranged("EnemyDistLumiere", Vector3.zero, true, false, distCovers);
		});
	}
}
