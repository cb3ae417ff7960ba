using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchPw
{
	readonly ITestOutputHelper o;
	public ScratchPw (ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Look ()
	{
		Scenes.Register();
		Host.LoadLevel("Main");
		Object.FindObjectOfType<IntroductionFTUE>().skipIntro = true;
		Object.FindObjectOfType<FTUE>().ftueCurrentState = 99;
		Object.FindObjectOfType<Balance>().balance = 1;
		GameObject player = GameObject.FindWithTag("Player");
		player.transform.position = Scenes.MeleeSpot - new Vector3(0f, 0f, 5f);
		Host.Step();
		GameObject e = GameObject.Find("EnemyCac");
		for (int i = 0; i < 10; i++)
		{
			Host.Run(0.2f);
			o.WriteLine($"{Camera.main.transform.position} {Camera.main.transform.forward} vp {Camera.main.WorldToViewportPoint(e.transform.position)} target {ShootManager.instance.tempEnemy?.name} e {e.transform.position} p {player.transform.position}");
		}
		o.WriteLine(string.Join("\n", Host.Errors.Distinct()));
	}
}
