/*
 * Drives the main menu scene through simulated stick, button and frame steps, then checks the
 * menu's selection, screens, sounds, saved prefs and camera. LoadMenu loads the scene and caches
 * the Menu and MenuSounds it finds, so every test calls it first, and again after any screen that
 * hides the menu. Stick and Press each give a single input for a single frame and then release it,
 * so a test can count the moves it makes. The options tests walk its rows in order: quality,
 * volume, Y inversion, language.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Set only by LoadMenu, so they point at the previous load's objects until a test calls it
	/// again.
	/// </summary>
	static Menu menu;
	static MenuSounds sounds;

	static void LoadMenu ()
	{
		// Registered before every load; the prefs test registers again between its two loads.
		Scenes.Register();
		Host.LoadLevel("MainMenu");
		Host.Step();
		menu = Object.FindObjectOfType<Menu>();
		sounds = Object.FindObjectOfType<MenuSounds>();
	}

	// One stick move: a frame longer than the 0.2 s scroll interval, then the stick centred.
	static void Stick (string axis, float value)
	{
		Host.SetAxis(axis, value);
		// A single 0.25 s frame passes the 0.2 s interval, so each call moves exactly one step.
		Host.Step(0.25f);
		Host.SetAxis(axis, 0f);
	}

	static void Press (string button)
	{
		Host.SetButton(button, true);
		Host.Step();
		Host.SetButton(button, false);
	}

	/// <summary>
	/// Looks the screen up through its parent's transform, which also finds inactive children where
	/// GameObject.Find would return null.
	/// </summary>
	static GameObject Screen (string name) { return GameObject.Find("GUI").transform.FindChild(name).gameObject; }

	[Fact]
	public void Job03_StickMovesTheClampedSelection_WithTheHighlightSoundOnlyOnARealMove ()
	{
		LoadMenu();
		// The selector starts at 170 and drops 50 per row: 120, 70, 20 for rows 1 to 3.
		Assert.Equal(170f, menu.selector.pixelInset.y);
		float[] heights = { 120f, 70f, 20f };
		for (int i = 0; i < 3; i++)
		{
			Stick("Vertical", -1f);
			Assert.Equal(i + 1, menu.menuItem);
			Assert.Equal(heights[i], menu.selector.pixelInset.y);
			Assert.True(sounds.sourceHighlight.isPlaying);
		}
		Assert.Equal(35, menu.quitTXT.fontSize);
		// Lets the highlight sound finish, so the check after the clamped move shows that move
		// played nothing.
		Host.Step(1f);
		// A fourth move down stays on row 3 and leaves the selector at 20.
		Stick("Vertical", -1f);
		Assert.Equal(3, menu.menuItem);
		Assert.Equal(20f, menu.selector.pixelInset.y);
		Assert.False(sounds.sourceHighlight.isPlaying);
		Stick("Vertical", 1f);
		Assert.Equal(2, menu.menuItem);
		Assert.Equal(70f, menu.selector.pixelInset.y);
		Assert.True(sounds.sourceHighlight.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job03_AOnNewGamePlaysTheStartSoundShowsLoadingAndLoadsMainThreeSecondsLater ()
	{
		LoadMenu();
		float music = sounds.sourceMusic.volume;
		Press("A");
		Assert.True(sounds.sourceGameStart.isPlaying);
		Host.Run(1.5f);
		Assert.True(Screen("Loading").activeSelf);
		Assert.Contains(Host.GuiDraws, d => d.texture != null && d.texture.name == "LoadingIcon" && d.rect.width == 64f);
		// By 1.5 s the music has faded below half its starting volume.
		Assert.True(sounds.sourceMusic.volume < music * 0.5f);
		// At 2.9 s the scene is still MainMenu and at 3.1 s it is Main, so the load comes at about
		// 3 s.
		Host.Run(1.4f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_AOnSettingsCreditsAndQuit ()
	{
		LoadMenu();
		Stick("Vertical", -1f);
		Press("A");
		Assert.True(Screen("Options").activeSelf);
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(sounds.sourceSelect.isPlaying);

		LoadMenu();
		Stick("Vertical", -1f);
		Stick("Vertical", -1f);
		Press("A");
		Assert.True(Screen("Credits").activeSelf);
		Assert.False(menu.gameObject.activeSelf);

		LoadMenu();
		for (int i = 0; i < 3; i++)
			Stick("Vertical", -1f);
		Press("A");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job03_MenuCameraFadesInThenFollowsTheZoomAndDezoomPaths ()
	{
		LoadMenu();
		GUITexture fade = GameObject.Find("iTween Camera Fade").guiTexture;
		Assert.True(fade.color.a > 0.9f);
		Host.Run(3.1f);
		Assert.True(fade.color.a < 0.01f);
		// It rests 15-29 s, zooms along "Zoom" (toward its nodes x 0.5 at z -6), then turns back along "Dezoom".
		Transform camera = Camera.main.transform;
		Vector3 start = camera.position;
		// Twelve seconds of 0.1 s frames fall inside the 15 s minimum rest, so the camera must not
		// have moved yet.
		Host.Run(12f, 0.1f);
		Assert.Equal(start, camera.position);
		Vector3 far = start;
		// Keeps the farthest point along z and stops once the camera is 0.5 back from it, at most
		// 60 s of 0.1 s frames.
		for (int i = 0; i < 600 && camera.position.z > far.z - 0.5f; i++)
		{
			Host.Run(0.1f, 0.1f);
			if (camera.position.z > far.z)
				far = camera.position;
		}
		Assert.True(far.z > -8f && far.x > 0.2f);
		Assert.True(camera.position.z < far.z - 0.49f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job04_OptionsRowsChangeValuesAndTexts_AAppliesAndSaves_FrenchRelabelsTheMenu ()
	{
		LoadMenu();
		Stick("Vertical", -1f);
		Press("A");
		Options options = Object.FindObjectOfType<Options>();
		Assert.Equal("New Game", menu.continueTXT.text);
		Assert.Equal("High", options.qualityItemTXT.text);
		Stick("Horizontal", 1f);
		Assert.Equal(1, options.qualitiesNumber);
		Assert.Equal("Very High", options.qualityItemTXT.text);
		Assert.True(sounds.sourceJauge.isPlaying);

		Stick("Vertical", -1f);
		Assert.Equal(170f, options.selector.pixelInset.y);
		Stick("Horizontal", -1f);
		// One step left takes the volume from 100 to 98, and the listener volume follows as volume
		// / 100: 0.98.
		Assert.Equal(98f, options.volume);
		Assert.Equal(0.98f, AudioListener.volume, 3);

		Stick("Vertical", -1f);
		Stick("Horizontal", 1f);
		Assert.True(options.isYInverted);
		Assert.Equal("Yes", options.yGUI.text);

		Stick("Vertical", -1f);
		// Switching the language relabels the rows already set and the hidden menu's texts as
		// well.
		Stick("Horizontal", 1f);
		Assert.False(options.isEnglish);
		Assert.Equal("Français", options.language.text);
		Assert.Equal("Oui", options.yGUI.text);
		Assert.Equal("Très Haut", options.qualityItemTXT.text);
		Assert.Equal("Nouvelle Partie", menu.continueTXT.text);
		Assert.Equal("Quitter", menu.quitTXT.text);

		Press("A");
		// "Very High" is quality level 4.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal("FR", PlayerPrefs.GetString("Language"));
		Assert.Equal("true", PlayerPrefs.GetString("YAxis"));
		Assert.True(options.gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job04_BReturnsToTheMenuWithoutSaving ()
	{
		LoadMenu();
		Stick("Vertical", -1f);
		Press("A");
		Options options = Object.FindObjectOfType<Options>();
		Stick("Vertical", -1f);
		Stick("Vertical", -1f);
		// This changes the Y row, but B leaves no YAxis key; Language still reads "EN".
		Stick("Horizontal", -1f);
		Press("B");
		Assert.True(sounds.sourceReturn.isPlaying);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(options.gameObject.activeSelf);
		Assert.False(PlayerPrefs.HasKey("YAxis"));
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void Job05_CreditsHideLogoAndHeroine_BRestoresThem ()
	{
		LoadMenu();
		GameObject arthya = GameObject.Find("arthya");
		GUITexture logo = GameObject.Find("Logo").guiTexture;
		Stick("Vertical", -1f);
		Stick("Vertical", -1f);
		Press("A");
		Assert.False(arthya.activeSelf);
		Assert.False(logo.enabled);
		Press("B");
		Assert.True(sounds.sourceReturn.isPlaying);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(Screen("Credits").activeSelf);
		Assert.True(arthya.activeSelf);
		Assert.True(logo.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job06_ControlsScreenBReturnsToTheMenu ()
	{
		LoadMenu();
		GameObject controls = Screen("Controls");
		menu.gameObject.SetActive(false);
		controls.SetActive(true);
		Host.Step();
		Press("B");
		Assert.True(sounds.sourceReturn.isPlaying);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(controls.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WhileTheGameLoadsTheMenuIgnoresStickAndA ()
	{
		LoadMenu();
		Press("A");
		Host.SetAxis("Vertical", -1f);
		Host.Run(0.5f);
		Press("A");
		Assert.Equal(0, menu.menuItem);
		Assert.False(Screen("Options").activeSelf);
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void AHeldStickStepsOncePerIntervalAndTheVolumeStepGrowsUntilReleased ()
	{
		LoadMenu();
		Host.SetAxis("Vertical", -1f);
		Host.Run(0.5f);
		// Half a second of holding moves two rows, not one per frame.
		Assert.Equal(2, menu.menuItem);
		Host.SetAxis("Vertical", 0f);

		LoadMenu();
		Stick("Vertical", -1f);
		Press("A");
		Options options = Object.FindObjectOfType<Options>();
		Stick("Vertical", -1f);
		Host.SetAxis("Horizontal", -1f);
		Host.Run(0.5f);
		// Held for 0.5 s the volume falls by 5 rather than 2 per step, so the step grows while the
		// stick stays held.
		Assert.Equal(95f, options.volume);
		Host.SetAxis("Horizontal", 0f);
		// A centred frame past the interval resets the growth: the next single move takes 2 again,
		// 95 to 93.
		Host.Step(0.25f);
		Stick("Horizontal", -1f);
		Assert.Equal(93f, options.volume);
		// The volume knob sits at 269 + volume * 1.25: 269 + 116.25 = 385.25 for 93.
		Assert.Equal(269f + 93f * 1.25f, options.selectorVolume.pixelInset.x, 3);
	}

	[Fact]
	public void SavedPrefsOrTheSystemLanguagePickTheLanguageAndYAxisAtLoad ()
	{
		Scenes.Register();
		PlayerPrefs.SetString("Language", "FR");
		PlayerPrefs.SetString("YAxis", "true");
		Host.LoadLevel("MainMenu");
		Host.Step();
		Options options = GameObject.Find("GUI").transform.FindChild("Options").GetComponent<Options>();
		Assert.False(options.isEnglish);
		Assert.True(options.isYInverted);
		Assert.Equal("Nouvelle Partie", Object.FindObjectOfType<Menu>().continueTXT.text);

		Scenes.Register();
		// With French as the system language after the second registration, the test expects "FR"
		// in the prefs and French labels.
		Application.systemLanguage = SystemLanguage.French;
		Host.LoadLevel("MainMenu");
		Host.Step();
		Assert.Equal("FR", PlayerPrefs.GetString("Language"));
		Assert.Equal("Quitter", Object.FindObjectOfType<Menu>().quitTXT.text);
		Assert.Empty(Host.Errors);
	}
}
