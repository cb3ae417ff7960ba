using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchEnemies
{
	readonly ITestOutputHelper o;
	public ScratchEnemies (ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Smoke ()
	{
		Scenes.Register();
		Host.LoadLevel("Main");
		UnityEngine.Object.FindObjectOfType<IntroductionFTUE>().skipIntro = true;
		UnityEngine.Object.FindObjectOfType<FTUE>().ftueCurrentState = 99;
		GameObject player = GameObject.FindWithTag("Player");
		Host.Step();
		foreach (string e in Host.Errors) o.WriteLine("ERR " + e);
		GameObject cac = GameObject.Find("EnemyDist");
		player.transform.position = Scenes.RangedSpot + new Vector3(0f, 0f, 6f);
		for (int i = 0; i < 120; i++)
		{
			Host.Step();
			GameObject b = GameObject.Find("EnemyBulletDark(Clone)");
			if (i % 5 == 0) o.WriteLine(i + " dist " + cac.transform.position + " state " + cac.GetComponent<IADistance>().GetState() + " hp " + lifeGauje.instance.hp + " anim " + cac.transform.Find("Ennemi_Distance_Pose_Neutre_V1").animation.clip?.name + " player " + player.transform.position + " bullet " + (b ? b.transform.position.ToString() + b.transform.forward : "-") + " shooter " + cac.transform.Find("Shooter").position);
		}
		foreach (string e in Host.Errors) o.WriteLine("ERR " + e);
	}
}
