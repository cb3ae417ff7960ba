/*
 * xUnit facts that drive the game's story scripts through the Host harness. Each fact loads the
 * scene with Load, moves the heroine into zones taken from Scenes, advances simulated time with
 * Host.Step and Host.Run, and feeds buttons, axes or keys. It then asserts on time scales, spoken
 * clips, GUI textures and panel positions. All helpers act on the scene the last Load set up.
 * LastLine reads the last one-shot clip a speaker object played, which is how the order of
 * dialogue lines is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	// Loads "Main"; skipIntro is the game's own switch that lets the heroine play at once.
	static GameObject Load (bool skipIntro = true)
	{
		// The skip switch is assigned before the first Host.Step, so the frame that runs next
		// already sees it.
		GameObject heroine = Playing.Main(false);
		IntroductionFTUE.instance.skipIntro = skipIntro;
		Host.Step();
		return heroine;
	}

	static void Put (GameObject heroine, Vector3 position)
	{
		// The Step after teleporting lets the scene run one frame at the new position, for example
		// inside a trigger zone.
		heroine.transform.position = position;
		Host.Step();
	}

	static void Press (string button, float hold = 0.1f)
	{
		// The button stays down for `hold` seconds of simulated time, 0.1 s by default. The
		// closing Step runs a frame with it released before the caller asserts.
		Host.SetButton(button, true);
		Host.Run(hold);
		Host.SetButton(button, false);
		Host.Step();
	}

	static string LastLine (string speaker)
	{
		// This gives null when the speaker has played no one-shot yet, which the dark wall fact
		// uses to show that no line was spoken.
		AudioClip clip = GameObject.Find(speaker).audio.lastPlayedOneShot;
		return clip != null ? clip.name : null;
	}

	[Fact]
	public void Job26_TutorialStepsFreezeUntilTheInput_BalanceDialogues_ObjectivesSlide ()
	{
		GameObject heroine = Load();
		TimeManager time = TimeManager.instance;
		FTUEGUI gui = FTUEGUI.instance;

		// Step 0: time stops and the dash prompt and arrow show until the stick is up and R1 is held.
		Put(heroine, Scenes.FtueZones[0]);
		Assert.Equal(0f, time.playerTimeScale);
		Assert.Equal("TutoEN0", gui.leftGUI.texture.name);
		Assert.True(gui.enabled && FTUEArrow.instance.gameObject.activeSelf);
		// Within two seconds the left prompt has slid on screen past x = -1.
		Host.Run(2f);
		Assert.True(gui.leftGUI.transform.position.x > -1f);
		// On the 16:9 screen (1280x720) the 64-pixel prompts, arrow, pop-up and objective are scaled by 16/9, not a truncated 1.
		foreach (GUITexture g in new[] { gui.leftGUI, gui.rightGUI, FTUEArrow.instance.guiTexture, FTUEImgHolder.instance.myGUITexture, ObjectifsImgHolder.instance.myGUITexture })
			Assert.Equal(64f * 16f / 9f, g.pixelInset.width, 2);
		// Holding R1 alone for 0.5 s leaves time at 0. Adding the stick at 1 for 0.1 s ends the
		// step, so the scale reads 1 once both are released.
		Host.SetButton("R1", true);
		Host.Run(0.5f);
		Assert.Equal(0f, time.playerTimeScale);
		Host.SetAxis("Vertical", 1f);
		Host.Run(0.1f);
		Host.SetButton("R1", false);
		Host.SetAxis("Vertical", 0f);
		Assert.Equal(1f, time.playerTimeScale);
		Host.Run(0.5f);

		// Step 2: time slows to a crawl until L1 is pressed and let go.
		Put(heroine, Scenes.FtueZones[2]);
		// Step 2 slows time to 0.1 rather than stopping it, so play goes on slowly while the
		// prompt waits.
		Assert.Equal(0.1f, time.playerTimeScale);
		Host.Run(1.2f);
		Press("L1");
		// An extra frame after the release comes before time and the GUI are checked.
		Host.Step();
		Assert.Equal(1f, time.playerTimeScale);
		Assert.False(gui.enabled);

		// First dark balance: Morrigan's lines in slow motion, then objective 1 slides in.
		Balance.instance.balance = 1;
		// One second in, the lines have frozen time and show dialogue box 2. Ten more seconds let
		// them end, time returns to 1, and objective 1 has moved in past x < 1.
		Host.Run(1f);
		Assert.Equal(0f, time.playerTimeScale);
		Assert.Equal("Morrigan5", LastLine("DialogMorrigan"));
		Assert.Equal(DialoguesHolder.instance.FTUEDialBox[2], DialoguesHolder.instance.myGUITexture.texture);
		Host.Run(10f);
		Assert.Equal(1f, time.playerTimeScale);
		GUITexture objective = ObjectifsImgHolder.instance.myGUITexture;
		Assert.Equal(ObjectifsImgHolder.instance.objectifs[1], objective.texture);
		Assert.True(objective.transform.position.x < 1f);

		// First light balance: Eimera's line.
		Balance.instance.balance = -1;
		Host.Run(1f);
		Assert.Equal("Eimera5", LastLine("DialogEimera"));
		// After the light line, the tutorial state reads 2.
		Assert.Equal(2, FTUE.instance.ftueCurrentState);

		// Step 4 slides the objective out.
		Put(heroine, Scenes.FtueZones[4]);
		Host.Run(2.5f);
		// x = 1.5 is past the right edge, reached within 2.5 s of entering step 4.
		Assert.Equal(1.5f, objective.transform.position.x, 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job27_IntroDialoguesThenCameraPathAndMusic_EnterSkips_PanelsSlideAtTriggers ()
	{
		GameObject heroine = Load(false);
		// With the intro on, a cinematic runs. Eimera0 plays by 2.5 s, Morrigan0 by 10.5 s, and
		// Eimera2 by 30.5 s, with the intro music on and the camera above y = 2. By 37.5 s the
		// cinematic and intro are over and gauge_BG exists.
		Assert.True(TimeManager.instance.inCinematic);
		Host.Run(2.5f);
		Assert.Equal("Eimera0", LastLine("DialogEimera"));
		Assert.True(DialoguesHolder.instance.transform.position.y > -1f);
		Assert.Equal(DialoguesHolder.instance.IntroDialBox[0], DialoguesHolder.instance.myGUITexture.texture);
		Host.Run(8f);
		Assert.Equal("Morrigan0", LastLine("DialogMorrigan"));
		Host.Run(20f);
		Assert.Equal("Eimera2", LastLine("DialogEimera"));
		Assert.True(MusicAmbient_Intro.instance.audio.isPlaying);
		Assert.True(Camera.main.transform.position.y > 2f);
		Host.Run(7f);
		Assert.False(TimeManager.instance.inCinematic);
		Assert.False(IntroductionFTUE.instance.inIntro);
		Assert.True(GameObject.Find("gauge_BG") != null);

		// Keypad Enter cuts the lines and goes straight to the path.
		Load(false);
		Host.Run(3f);
		// Enter is held for a single frame, three seconds into the intro.
		Host.SetKey(KeyCode.KeypadEnter, true);
		Host.Step();
		Host.SetKey(KeyCode.KeypadEnter, false);
		Assert.False(GameObject.Find("DialogEimera").audio.isPlaying);
		Assert.False(IntroductionFTUE.instance.gameObject.activeSelf);
		Assert.True(MusicAmbient_Intro.instance.audio.isPlaying);
		Host.Run(7f);
		Assert.False(TimeManager.instance.inCinematic);

		// The intro panel slides in at its trigger with its screen, and out at the next.
		heroine = GameObject.FindWithTag("Player");
		Put(heroine, Scenes.IntroZones[0]);
		Host.Run(1.2f);
		// Positions trace the panel: 0.5 centred at zone 0, 1.5 off to the right at zone 1, and
		// after a return to zone 0, -0.5 off to the left at zone 2.
		Assert.Equal("IntroScreen", IntroHolder.instance.myGUITexture.texture.name);
		Assert.Equal(0.5f, IntroHolder.instance.transform.position.x, 2);
		Assert.Equal(64f * 16f / 9f, IntroHolder.instance.myGUITexture.pixelInset.width, 2); // the 16:9 screen's ratio, not a truncated 1
		Put(heroine, Scenes.IntroZones[1]);
		Host.Run(1.2f);
		Assert.Equal(1.5f, IntroHolder.instance.transform.position.x, 2);
		Put(heroine, Scenes.IntroZones[0]);
		Host.Run(1.2f);
		Put(heroine, Scenes.IntroZones[2]);
		Host.Run(1.2f);
		Assert.Equal(-0.5f, IntroHolder.instance.transform.position.x, 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job28_FinalTriggerPlaysLastLinesFadesAndLoadsTheEnd_ArenaSpawnsTimedWaves ()
	{
		GameObject heroine = Load();
		Put(heroine, Scenes.ArenaZone);
		Host.Run(2.1f);
		// By 2.1 s one spawn effect exists, and by 8.1 s three.
		Assert.Equal(1, Object.FindObjectsOfType<Transform>().Count(t => t.name == "FX_Spawn(Clone)"));
		Host.Run(6f);
		Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "FX_Spawn(Clone)"));

		// The bridge music must be playing when the final lines run, so that its loop volume can
		// be checked within 0.15–0.5.
		Put(heroine, GameObject.Find("MUSIC_Trigger_Bridge").transform.position); // the bridge's music on her way to the end
		Host.Run(6f);
		Put(heroine, Scenes.FinalZone);
		Host.Run(1.1f);
		Assert.Equal("Morrigan8", LastLine("DialogMorrigan"));
		Host.Run(4f);
		Assert.Equal("Eimera9", LastLine("DialogEimera"));
		Assert.InRange(MusicAmbientBridge.instance.loopSource.volume, 0.15f, 0.5f);
		Host.Run(6f);
		// The iTween camera fade is above alpha 0.2 at 11.1 s, and 2.5 s later the EndOfPrologue
		// level is loaded.
		Assert.True(GameObject.Find("iTween Camera Fade").guiTexture.color.a > 0.2f);
		Host.Run(2.5f);
		Assert.Equal("EndOfPrologue", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job29_AAtAnArtefactTakesItAndTheCounterFadesInAndOut ()
	{
		GameObject heroine = Load();
		GUIText counter = GameObject.Find("ArtefactTXT").guiText;
		Put(heroine, Scenes.ArtefactSpots[0]);
		// One more frame inside the spot comes before the prompt is looked up.
		Host.Step();
		Assert.True(GameObject.Find("PressA") != null);
		Press("A");
		Assert.Equal("Artefacts : 1 / 3", counter.text);
		// Taking an artefact removes one Artefact-tagged object (3 become 2) and sets the counter
		// to 1 / 3.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Artefact").Length);
		Assert.True(GameObject.Find("PressA") == null);
		Host.Run(1.2f);
		// The counter is fully visible 1.2 s after the take and faded to 0 by 5.7 s.
		Assert.True(counter.color.a >= 1f);
		Host.Run(4.5f);
		Assert.True(counter.color.a <= 0f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DarkWallStep_WaitsForTheFirstEnemies_OutOfDarkTalksOnceAndStays_InDarkSkipsTheTalk ()
	{
		GameObject heroine = Load();
		Put(heroine, Scenes.FtueZones[3]);
		Host.Run(0.5f);
		// Entering zone 3 while both first enemies live plays no Eimera line.
		Assert.Null(LastLine("DialogEimera"));

		Put(heroine, Vector3.zero);
		// Both first enemies get 1000 damage while the heroine is away, so zone 3 is entered anew
		// afterwards.
		GameObject.Find("EnemyCac").SendMessage("TakeDamage", 1000f);
		GameObject.Find("EnemyDist").SendMessage("TakeDamage", 1000f);
		Host.Step();
		Put(heroine, Scenes.FtueZones[3]);
		Assert.Equal("Eimera3", LastLine("DialogEimera"));
		// Eimera3 freezes time. 6.5 s later Eimera4 has played, time resumes, objective 3 shows,
		// and trigger 3 is still there for the next entry.
		Assert.Equal(0f, TimeManager.instance.playerTimeScale);
		Host.Run(6.5f);
		Assert.Equal("Eimera4", LastLine("DialogEimera"));
		Assert.Equal(1f, TimeManager.instance.playerTimeScale);
		Assert.Equal(ObjectifsImgHolder.instance.objectifs[3], ObjectifsImgHolder.instance.myGUITexture.texture);
		Assert.True(GameObject.Find("FTUETrigger3") != null);

		Put(heroine, Vector3.zero);
		// Re-entering with balance at -1 removes trigger 3, shows the TutoEN14 prompt and its
		// arrow, and pauses the game until L1 is pressed.
		Balance.instance.balance = -1;
		Put(heroine, Scenes.FtueZones[3]);
		Host.Step();
		Assert.True(GameObject.Find("FTUETrigger3") == null);
		Assert.Equal("TutoEN14", FTUEGUI.instance.leftGUI.texture.name);
		Assert.True(FTUEArrow.instance.gameObject.activeSelf);
		Assert.True(TimeManager.instance.gamePaused);
		Press("L1");
		Assert.False(TimeManager.instance.gamePaused);
		Assert.False(FTUEArrow.instance.gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArenaWavesStopAtTheLastSpawnerRow_AndTheFightEndsWithTheLastTimer ()
	{
		GameObject heroine = Load();
		Put(heroine, Scenes.ArenaZone);
		Host.Run(40f);
		// After 40 s, ten spawn effects exist, the wave number is 4, and timer 4 has run below
		// zero.
		Assert.Equal(10, Object.FindObjectsOfType<Transform>().Count(t => t.name == "FX_Spawn(Clone)"));
		EndManager arena = Object.FindObjectOfType<EndManager>();
		Assert.Equal(4, arena.waveNumber);
		Assert.True(arena.timers[4] < 0f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AAwayFromArtefactsTakesNothing_LeavingHidesThePrompt ()
	{
		GameObject heroine = Load();
		// Pressing A far from any artefact leaves the counter text empty.
		Press("A");
		Assert.Equal("", GameObject.Find("ArtefactTXT").guiText.text);
		Put(heroine, Scenes.ArtefactSpots[1]);
		Host.Step();
		Assert.True(GameObject.Find("PressA") != null);
		Put(heroine, Vector3.zero);
		Assert.True(GameObject.Find("PressA") == null);
		// Leaving spot 1 hides its prompt, and all three Artefact-tagged objects remain.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Artefact").Length);
	}
}
