using System.Linq;
using UnityEngine;
using Xunit;
public class TmpSoundProbe
{
	[Fact]
	public void Probe ()
	{
		Scenes.Register();
		Host.LoadLevel("Main");
		IntroductionFTUE.instance.skipIntro = true;
		Host.Step();
		GameObject heroine = GameObject.FindWithTag("Player");
		heroine.transform.position = Scenes.ArenaZone; Host.Step();
		Host.Run(8.1f);
		MusicAmbientBridge.instance.PlayMusicBridge();
		Host.Run(6f);
		heroine.transform.position = Scenes.FinalZone; Host.Step();
		Host.Run(1.1f);
		Host.Run(4f);
		Host.Run(6f);
		Host.Run(2.5f);
		System.IO.File.WriteAllText("/tmp/snd/errors.txt", Application.loadedLevelName + "\n" + string.Join("\n", Host.Errors.Distinct()));
	}
}
