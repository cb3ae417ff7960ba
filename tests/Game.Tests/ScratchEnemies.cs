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
		GameObject cac = GameObject.Find("OldCreepLight");
		GameObject ia = GameObject.Find("OldIaDist");
		player.transform.position = cac.transform.position + new Vector3(0f, 0f, 5f);
		for (int i = 0; i < 200; i++)
		{
			if (i == 100) player.transform.position = Scenes.OldIaDistSpot + new Vector3(0f, 0f, 15f);
			Host.Step();
			EnemyIA a = cac.GetComponent<EnemyIA>();
			IaDIST d = ia.GetComponent<IaDIST>();
			if (i % 5 == 0) o.WriteLine(i + " creep " + cac.transform.position + " state " + a.state + " atk " + a.isAttacking + " hp " + lifeGauje.instance.hp + " player " + player.transform.position + " sword " + cac.transform.Find("Sword").collider.enabled + " ia " + ia.transform.position + " " + d.state + " t " + d.timer + " bullets " + UnityEngine.Object.FindObjectsOfType<enemyBulletScript>().Length);
		}
		foreach (string e in Host.Errors) o.WriteLine("ERR " + e);
	}
}
