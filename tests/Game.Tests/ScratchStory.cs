using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchStory
{
	readonly ITestOutputHelper o; public ScratchStory(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Dump ()
	{
		Scenes.Register();
		Host.LoadLevel("Main");
		IntroductionFTUE.instance.skipIntro = true;
		Host.Run(1f);
		GameObject h = GameObject.FindWithTag("Player");
		h.transform.position = Scenes.ArenaZone; Host.Step();
		Host.Run(9f);
		o.WriteLine("A " + Host.Errors.Count);
		MusicAmbientBridge.instance.PlayMusicBridge();
		Host.Run(6f);
		o.WriteLine("B " + Host.Errors.Count);
		h.transform.position = Scenes.FinalZone; Host.Step();
		Host.Run(14f);
		o.WriteLine("C " + Host.Errors.Count + " " + Application.loadedLevelName);
		foreach (string e in Host.Errors.Distinct()) o.WriteLine("ERR " + e);
	}
}
