/*
 * Tests for the boot flow, driven through Host. Each test registers the scenes, loads a level,
 * advances it with Host.Step or Host.Run and then checks the loaded level name, the fade texture
 * or the movie state. FlowTests instead runs the whole game through Program.Play. It checks the
 * order of levels, that a quit was requested and that no errors were recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Job01_SplashFadesTwoLogosThenLoadsTheIntroVideo ()
	{
		Scenes.Register();
		Host.LoadLevel("SplashScreen");
		Host.Run(1.5f);
		GUITexture fade = GameObject.Find("iTween Camera Fade").guiTexture;
		Assert.Equal("Logo1", fade.texture.name);
		Assert.True(fade.color.a > 0.3f);
		// The Run amounts add up, so Logo2 is expected by 3.2 with the level unchanged, and
		// IntroVideoLogo by 4.2.
		Host.Run(1.7f);
		Assert.Equal("Logo2", fade.texture.name);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("IntroVideoLogo", Application.loadedLevelName);
	}

	[Fact]
	public void Job02_IntroVideoPlaysFadesAndLoadsTheMenu_StartOnTheEndScreenLoadsSceneZero ()
	{
		Scenes.Register();
		Host.LoadLevel("IntroVideoLogo");
		Host.Step();
		MovieTexture movie = (MovieTexture)GameObject.Find("VideoScreen").renderer.material.mainTexture;
		Assert.True(movie.isPlaying);
		Host.Run(5f);
		Assert.Equal("IntroVideoLogo", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// EndOfPrologue is loaded directly so that pressing Start there can be checked to send the
		// game back to SplashScreen.
		Host.LoadLevel("EndOfPrologue");
		Host.Step();
		Host.SetButton("Start", true);
		Host.Step();
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}
}

public class FlowTests
{
	[Fact]
	public void TheStartPlaysTheWholeFlow_ReachesTheEndOfThePrologueAndComesBackToSceneZero ()
	{
		// The expected string is the space-separated sequence of level names that Program.Play
		// returns, running the flow from SplashScreen to MainMenu, on through EndOfPrologue, and
		// back to MainMenu.
		Assert.Equal("SplashScreen IntroVideoLogo MainMenu Main EndOfPrologue SplashScreen IntroVideoLogo MainMenu", Program.Play());
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}
}
