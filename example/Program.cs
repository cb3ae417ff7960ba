using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads scene 0 and plays a short scripted input through the whole game, printing the
/// scene loads and what changes (positions, balance, hp, enemy states, HUD texts).
/// </summary>
public static class Program
{
	static string _scene = "";
	static string _watched = "";

	public static void Main ()
	{
		Play();
	}

	/// <summary>Plays the whole flow; returns the scenes loaded, in order.</summary>
	public static string Play ()
	{
		string loads = "";
		Action<float> run = seconds =>
		{
			for (float t = 0f; t < seconds - 0.008f && !Host.QuitRequested; t += 1f / 60f)
			{
				Host.Step();
				if (Application.loadedLevelName != _scene)
				{
					_scene = Application.loadedLevelName;
					loads += _scene + " ";
					Say("scene loaded: " + _scene);
				}
				Watch();
			}
		};
		Scenes.Register();
		_scene = "";
		Host.LoadLevel(0);
		run(0.02f);

		run(4.5f);                                // splash logos, then the intro video
		run(7f);                                  // the video fades into the main menu
		Press("A", run);                          // "New Game": start sound, loading screen, "Main" 3 s later
		run(3.5f);

		run(2f);                                  // the intro's first dialogue
		Host.SetKey(KeyCode.KeypadEnter, true);   // skip the intro
		run(0.1f);
		Host.SetKey(KeyCode.KeypadEnter, false);
		run(7f);                                  // the intro camera path
		GameObject player = GameObject.FindWithTag("Player");
		Say("heroine at " + player.transform.position);
		Host.SetAxis("Vertical", 1f);             // run forward
		run(1.5f);
		Host.SetAxis("Vertical", 0f);
		run(0.5f);
		Say("heroine at " + player.transform.position);
		Host.SetAxis("Horizontal", 1f);           // dash to the right, R1 held as a player does
		Host.SetButton("R1", true);
		run(0.5f);
		Host.SetButton("R1", false);
		run(0.5f);
		Host.SetAxis("Horizontal", 0f);
		Say("heroine at " + player.transform.position + " after a dash, dash gauge " + DashGauge.instance.hp.ToString("0"));
		Press("Start", run);                      // pause
		Say("paused: " + TimeManager.instance.gamePaused);
		Press("A", run);                          // continue
		run(0.5f);
		Say("paused: " + TimeManager.instance.gamePaused);

		Say("the host puts her near the melee enemy");
		player.transform.position = Scenes.MeleeSpot + new Vector3(0f, 0f, 8f);
		run(1f);
		Press("L1", run);                         // a light bomb
		run(2f);
		Say("heroine at " + player.transform.position + ", bomb slots " + LightBombGauge.instance.qte1.ToString("0") + " " + LightBombGauge.instance.qte2.ToString("0") + " " + LightBombGauge.instance.qte3.ToString("0"));

		Say("the host puts her at the final trigger");
		player.transform.position = Scenes.FinalZone + new Vector3(0f, 0.1f, 0f);
		run(25f);                                 // last lines, fades, "EndOfPrologue"
		run(1f);
		Press("Start", run);                      // back to scene 0
		run(4.5f);
		run(7f);
		for (int i = 0; i < 3; i++)               // down to "Quit"
		{
			Host.SetAxis("Vertical", -1f);
			run(0.3f);
		}
		Host.SetAxis("Vertical", 0f);
		Press("A", run);
		Say(Host.QuitRequested ? "quit" : "still running");
		foreach (string error in Host.Errors.Distinct())
			Say(error);
		return loads.Trim();
	}

	static void Press (string button, Action<float> run)
	{
		Host.SetButton(button, true);
		run(1f / 60f);
		Host.SetButton(button, false);
		run(1f / 60f);
	}

	static void Say (string line)
	{
		Console.WriteLine("[" + Time.realtimeSinceStartup.ToString("0.00") + "s] " + line);
	}

	/// <summary>Prints the balance, hp, enemy states and HUD texts of the Main scene when they change.</summary>
	static void Watch ()
	{
		if (Application.loadedLevelName != "Main" || Balance.instance == null || lifeGauje.instance == null)
			return;
		string enemies = string.Join(", ", UnityEngine.Object.FindObjectsOfType<IACac>().Select(e => e.name + " " + (e.GetComponent<Cac>()._isStunned ? "stunned" : e.GetState()))
			.Concat(UnityEngine.Object.FindObjectsOfType<IADistance>().Select(e => e.name + " " + (e.GetComponent<EnemyDist>()._isStunned ? "stunned" : e.GetState()))));
		string texts = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.enabled && t.text != "" && t.color.a > 0.05f).Select(t => t.text));
		string line = "balance " + Balance.instance.balance + ", hp " + lifeGauje.instance.hp.ToString("0") + ", enemies: " + enemies + (texts != "" ? ", HUD: " + texts : "");
		if (line != _watched)
			Say(_watched = line);
	}
}
