/*
 * Builds the main menu scene as a hierarchy: a camera with Zoom and Dezoom iTween paths, an Audio
 * object holding the music plus one source per kind of menu sound, and a "GUI" parent for the
 * Menu, Loading, Options, Credits and Controls screens. Screen objects are created before the
 * components that point at them, so the Menu, Credits and MenuPauseControls callbacks can take
 * them directly. Options is created empty early and only gets its rows and component near the end.
 * The hidden screens are switched off last, once every reference is set.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// ---- 2: MainMenu ----

	/// <summary>The menu camera with its zoom paths, the menu sounds, and under "GUI" the screens
	/// Menu, Options, Credits, Controls and Loading (the last three hidden until shown).</summary>
	static void MainMenu ()
	{
		GameObject camera = Obj("Main Camera", "MainCamera", null, new Vector3(0f, 2f, -10f));
		Add<Camera>(camera);
		Add<MenuCameraZoom>(camera);
		// Zoom moves in from (0, 1.8, -8) to (0, 1.5, -4); Dezoom starts on Zoom's middle node
		// (0.5, 1.6, -6) and ends at (0, 2, -10), the camera's own start position.
		Add<iTweenPath>(Obj("ZoomPath"), p => { p.pathName = "Zoom"; p.nodes = new List<Vector3> { new Vector3(0f, 1.8f, -8f), new Vector3(0.5f, 1.6f, -6f), new Vector3(0f, 1.5f, -4f) }; });
		Add<iTweenPath>(Obj("DezoomPath"), p => { p.pathName = "Dezoom"; p.nodes = new List<Vector3> { new Vector3(0.5f, 1.6f, -6f), new Vector3(0f, 1.8f, -8f), new Vector3(0f, 2f, -10f) }; });

		GameObject audio = Obj("Audio", "Audio");
		// The third and fourth arguments are the loop flag and the volume, as the Loop helper's
		// call shows, so the menu music loops at 0.8; playOnAwake makes it start with the scene.
		AudioSource music = Audio(audio, Sound("MenuMusic", 120f), true, 0.8f);
		music.playOnAwake = true;
		// Each sound kind gets its own AudioSource on the Audio object, so a highlight or select
		// sound can play alongside the music without taking over its source.
		Add<MenuSounds>(audio, s =>
		{
			s.sourceMusic = music;
			s.musicFadeOutSpeed = 1f;
			s.sourceHighlight = Audio(audio);
			s.assetsHighlight = new[] { Sound("Menu_Highlight_01", 0.4f), Sound("Menu_Highlight_02", 0.4f) };
			s.sourceSelect = Audio(audio);
			s.assetsSelect = new[] { Sound("Menu_Select_01", 0.5f) };
			s.sourceReturn = Audio(audio);
			s.assetsReturn = new[] { Sound("Menu_Return_01", 0.5f) };
			s.sourceJauge = Audio(audio);
			s.assetsJauge = new[] { Sound("Menu_Jauge_01", 0.4f) };
			// Only the game-start source gets a clip up front; the other sources are empty and
			// their clips sit in the arrays beside them.
			s.sourceGameStart = Audio(audio, Sound("Menu_GameStart", 2.5f));
		});

		GameObject arthya = Obj("arthya", null, new Vector3(0f, 0f, -2f));
		GUITexture logo = GuiTexture("Logo", null, Tex("Logo", 512, 256));
		GameObject gui = Obj("GUI");

		// Main menu; the options screen relabels its texts.
		GameObject menu = Obj("Menu", gui);
		GameObject texts = Obj("MenuTexts", menu);
		GUIText newGame = GuiText("NewGameTXT", texts), settings = GuiText("SettingsTXT", texts), credits = GuiText("CreditsTXT", texts), quit = GuiText("QuitTXT", texts);
		GUITexture selector = GuiTexture("MenuSelector", menu);
		// A 300 by 40 pixel bar, offset 40 pixels across and 170 up.
		selector.pixelInset = new Rect(40f, 170f, 300f, 40f);

		GameObject loading = Obj("Loading", gui);
		Add<GUITexture>(loading, g => g.texture = Tex("LoadingBG", 1280, 720));
		Add<LoadingFX>(loading, l => l.BGTexture = Tex("LoadingIcon"));
		Add<MakeTurn>(GuiTexture("LoadingIcon", loading).gameObject);

		// Created empty so the Menu component can reference it before its rows and Options
		// component are added.
		GameObject options = Obj("Options", gui);
		GameObject creditsScreen = Obj("Credits", gui);
		Add<GUITexture>(creditsScreen, g => g.texture = Tex("CreditsBG", 1280, 720));
		Add<Credits>(creditsScreen, c => { c.mainMenu = menu; c.arthya = arthya; c.logo = logo; });

		GameObject controls = Obj("Controls", gui);
		Texture2D controlsEN = Tex("ControlsEN", 1024, 512);
		GUITexture controlsTex = Add<GUITexture>(controls, g => g.texture = controlsEN);
		// The screen starts on the English texture; the component receives both language textures
		// and the GUITexture that shows them.
		Add<MenuPauseControls>(controls, c => { c.controlsEN = controlsEN; c.controlsFR = Tex("ControlsFR", 1024, 512); c.currentControlsTexture = controlsTex; c.main = menu; });

		Add<Menu>(menu, m =>
		{
			m.guiParent1 = texts;
			m.continueTXT = newGame;
			m.newGameTXT = settings;
			m.settingsTXT = credits;
			m.quitTXT = quit;
			m.selector = selector;
			m.transparent = new Color(1f, 1f, 1f, 0f);
			m.isFadeOut = true;
			m.options = options;
			m.loadingScreen = loading;
			m.credits = creditsScreen;
		});

		// Options: rows quality, volume, invert Y, language, credits; Menu.Start hides it.
		GUIText qualityItem = GuiText("QualityItem", options);
		GUITexture selectorVolume = GuiTexture("VolumeSelector", options);
		// Same 16 by 32 size as the VolumeSelectorOn and VolumeSelectorOff textures given to
		// Options below.
		selectorVolume.pixelInset = new Rect(394f, 170f, 16f, 32f);
		Add<Options>(options, o =>
		{
			o.qualityTXT = GuiText("Quality", options);
			o.qualityItemTXT = o.qualityITEM = qualityItem;
			o.volumeTXT = GuiText("Volume", options);
			o.yAxisTXT = GuiText("YAxis", options);
			o.langueTXT = GuiText("Language", options);
			o.creditsTXT = GuiText("OptionsCredits", options);
			o.selector = GuiTexture("OptionsSelector", options);
			o.selector.pixelInset = new Rect(40f, 220f, 300f, 40f);
			// Five entries, as many as qualityLvlEN and qualityLvlFR each hold.
			o.qualities = new[] { "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
			o.selectorVolume = selectorVolume;
			o.bgVolume = GuiTexture("VolumeBG", options);
			o.selectorVolumeOn = Tex("VolumeSelectorOn", 16, 32);
			o.selectorVolumeOff = Tex("VolumeSelectorOff", 16, 32);
			o.bgVolumeOn = Tex("VolumeBGOn", 128, 32);
			o.bgVolumeOff = Tex("VolumeBGOff", 128, 32);
			o.yGUI = GuiText("YAxisValue", options);
			o.yesTEXTOn = Tex("YesOn"); o.noTEXTOn = Tex("NoOn"); o.yesTEXTOff = Tex("YesOff"); o.noTEXTOff = Tex("NoOff");
			o.language = GuiText("LanguageValue", options);
			o.main = menu;
			o.confirmer = GuiText("Apply", options);
			o.retour = GuiText("Back", options);
			o.qualityLvlEN = new[] { "Low", "Medium", "High", "Very High", "Ultra" };
			o.qualityLvlFR = new[] { "Bas", "Moyen", "Haut", "Très Haut", "Ultra" };
			o.newGame = newGame;
			o.options = settings;
			o.credits = credits;
			o.quit = quit;
		});

		// Deactivated only after every component is added and wired, so each already holds its
		// references; Menu and Options stay active here.
		loading.SetActive(false);
		creditsScreen.SetActive(false);
		controls.SetActive(false);
	}
}
