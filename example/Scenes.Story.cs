/*
 * Places the story systems of the main scene: two dialogue voices, the screen holders for
 * dialogue, objectives, tutorial pop-ups and arrows, and the tutorial flow with its six trigger
 * steps. It also adds the intro triggers, the arena waves, the final cinematic and the artefact
 * collectibles. The zone positions are public static fields so tests can move the heroine into
 * them. Objects named EnemyCac, EnemyDist and Cristal, and one tagged Player, are expected to
 * exist already.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Where the story's zones lie, away from the heroine's start: tests move her into them.
	public static readonly Vector3[] FtueZones = { new Vector3(0f, 0f, 40f), new Vector3(0f, 0f, 50f), new Vector3(0f, 0f, 60f), new Vector3(0f, 0f, 70f), new Vector3(0f, 0f, 80f), new Vector3(0f, 0f, 90f) };
	public static readonly Vector3[] IntroZones = { new Vector3(20f, 0f, 40f), new Vector3(20f, 0f, 50f), new Vector3(20f, 0f, 60f) };
	public static readonly Vector3 FinalZone = new Vector3(0f, 0f, 180f), ArenaZone = new Vector3(0f, 0f, 150f);
	public static readonly Vector3[] ArtefactSpots = { new Vector3(-20f, 0f, 40f), new Vector3(-20f, 0f, 60f), new Vector3(-20f, 0f, 80f) };

	/// <summary>
	/// One clip per length, named with its index: StoryLines("Eimera", 5.5f, 5f) gives Eimera0 of
	/// 5.5 and Eimera1 of 5; Eimera gets ten lines and Morrigan nine.
	/// </summary>
	static AudioClip[] StoryLines (string name, params float[] lengths)
	{
		AudioClip[] a = new AudioClip[lengths.Length];
		for (int i = 0; i < a.Length; i++)
			a[i] = Sound(name + i, lengths[i]);
		return a;
	}

	/// <summary>
	/// A trigger box at the given position, used for every story zone.
	/// </summary>
	static GameObject StoryZone (string name, Vector3 position, Vector3 size)
	{
		GameObject go = Obj(name, null, position);
		Add<BoxCollider>(go, b => { b.isTrigger = true; b.size = size; });
		return go;
	}

	static void MainStory ()
	{
		// Voices: each speaker plays her lines as one-shots on her own source.
		GameObject eimera = Obj("DialogEimera");
		Audio(eimera);
		Add<DialogEimera>(eimera, d => d.dials = StoryLines("Eimera", 5.5f, 5f, 2f, 2f, 3f, 4f, 1.5f, 5.5f, 5f, 4f));
		GameObject morrigan = Obj("DialogMorrigan");
		Audio(morrigan);
		Add<DialogMorrigan>(morrigan, d => d.dials = StoryLines("Morrigan", 8f, 2f, 2f, 6.5f, 4f, 4.5f, 4f, 4f, 4f));

		// Screen holders, parked off screen until slid in.
		Add<DialoguesHolder>(GuiTexture("DialoguesHolder").gameObject, d => { d.viewPosX = 0.5f; d.viewPosY = 0.1f;
			// Ten FTUE dialogue boxes, five intro boxes and eight general ones.
			d.FTUEDialBox = Texs("FTUEDial", 10); d.IntroDialBox = Texs("IntroDial", 5); d.dialoguesBox = Texs("Dial", 8); });
		Add<ObjectifsImgHolder>(GuiTexture("ObjectifsImgHolder").gameObject, o => { o.viewPosX = 0.85f; o.objectifs = Texs("Objectif", 6); });
		Add<FTUEImgHolder>(GuiTexture("FTUEImgHolder").gameObject, f => { f.viewPosX = 0.15f; f.tutoPopUps = Texs("PopUp", 1); });
		GameObject ftueGui = Obj("FTUEGUI");
		GuiTexture("LeftGUI", ftueGui);
		GuiTexture("RightGUI", ftueGui);
		Add<FTUEGUI>(ftueGui, f => { f.viewPosXLeftLight = 0.1f; f.viewPosXLeftDark = 0.2f; f.viewPosXRightLight = 0.8f; f.viewPosXRightDark = 0.7f;
			// The active texture list starts empty; the FR and EN sets hold 22 textures each.
			f.texturesFR = Texs("TutoFR", 22); f.texturesEN = Texs("TutoEN", 22); f.textures = new List<Texture>(); });
		Add<FTUEArrow>(GuiTexture("FTUEArrow").gameObject, a => { a.viewPosXLeft = 0.3f; a.viewPosXRight = 0.7f; a.arrows = Texs("Arrow", 2); });
		Add<IntroHolder>(GuiTexture("IntroHolder").gameObject);

		// Tutorial: the flow and its trigger steps 0 to 5 along the way.
		GameObject[] first = { GameObject.Find("EnemyCac"), GameObject.Find("EnemyDist") };
		// The backups are empty arrays rather than null.
		Add<FTUE>(Obj("FTUE"), f => { f.firstEnemy = first; f.backUpBeginFTUE = new GameObject[0]; f.backUpEndFTUE = new GameObject[0];
			f.FTUETexturesFR = Texs("FtueFR", 2); f.FTUETexturesEN = Texs("FtueEN", 2); f.usedTextures = new List<Texture2D>(); f.cristal = GameObject.Find("Cristal"); });
		for (int i = 0; i < FtueZones.Length; i++)
		{
			// A copy per iteration, so trigger i gets condition i, from 0 to 5, even if the
			// callback runs after the loop.
			int step = i;
			Add<FTUETrigger>(StoryZone("FTUETrigger" + i, FtueZones[i], new Vector3(6f, 4f, 2f)), t => t.ftueStateCondition = step);
		}

		// Intro: the opening dialogue, its camera path, and the panels shown at their triggers.
		Add<IntroductionFTUE>(Obj("IntroductionFTUE"));
		Add<iTweenPath>(Obj("IntroPath"), p => { p.pathName = "introPath"; p.nodes = new List<Vector3> { new Vector3(0f, 10f, -20f), new Vector3(5f, 6f, -10f), new Vector3(0f, 3f, -4f) }; });
		Add<IntroEventsTrigger>(StoryZone("IntroEventsTrigger0", IntroZones[0], new Vector3(6f, 4f, 2f)), t => { t.action = IntroEventsTrigger.ActionTypes.Enable; t.displayedScreen = Tex("IntroScreen"); });
		// The first trigger uses Enable with IntroScreen as its displayed screen; the next two use
		// Disable, the last with argument 1.
		Add<IntroEventsTrigger>(StoryZone("IntroEventsTrigger1", IntroZones[1], new Vector3(6f, 4f, 2f)), t => t.action = IntroEventsTrigger.ActionTypes.Disable);
		Add<IntroEventsTrigger>(StoryZone("IntroEventsTrigger2", IntroZones[2], new Vector3(6f, 4f, 2f)), t => { t.action = IntroEventsTrigger.ActionTypes.Disable; t.argument = 1; });

		// Ending: the arena's timed waves, then the final trigger.
		GameObject arena = StoryZone("EndManager", ArenaZone, new Vector3(20f, 4f, 20f));
		Transform[] spawners = new Transform[4];
		for (int i = 0; i < spawners.Length; i++)
			spawners[i] = Obj("Spawner" + i, arena, ArenaZone + new Vector3(8f * Mathf.Cos(i * 1.57f), 0f, 8f * Mathf.Sin(i * 1.57f))).transform;
		// The two cover points sit 12 units out on x and z, beyond the arena box's half width of
		// 10.
		GameObject[] covers = { CoverPoint("ArenaCover0", ArenaZone + new Vector3(12f, 0f, 12f)), CoverPoint("ArenaCover1", ArenaZone + new Vector3(-12f, 0f, 12f)) };
		Add<EndManager>(arena, e => { e.enemyCacPref = Melee("EnemyCacArena", Vector3.zero, true, true); e.enemyDistPref = Ranged("EnemyDistArena", Vector3.zero, true, false, covers);
			// Five timers for four spawners.
			e.fxSpawn = Host.Prefab("FX_Spawn"); e.timers = new float[] { 2f, 6f, 8f, 10f, 12f }; e.spawners = spawners; });
		Add<FinalCinematic>(StoryZone("FinalCinematic", FinalZone, new Vector3(10f, 4f, 2f)), f => { f.endFR = Tex("EndFR"); f.endEN = Tex("EndEN"); });

		// Collectibles: artefacts the heroine takes with A, and the counter that fades in and out.
		foreach (Vector3 spot in ArtefactSpots)
			Add<SphereCollider>(Obj("Collectible", "Artefact", null, spot), s => { s.isTrigger = true; s.radius = 1.5f; });
		GUITexture pressA = GuiTexture("PressA");
		pressA.gameObject.SetActive(false);
		GUIText counter = GuiText("ArtefactTXT");
		// Zero alpha starts the counter invisible; the PressA prompt is hidden just above.
		counter.color = new Color(1f, 1f, 1f, 0f);
		Add<ArtefactTXT>(counter.gameObject);
		// FindWithTag needs an object tagged Player; Collectible receives the prompt, the counter
		// and the French prompt texture.
		Add<Collectible>(GameObject.FindWithTag("Player"), c => { c.pressA = pressA; c.artefactUnlock = counter; c.pressATextFR = Tex("PressA_FR"); });
	}
}
