using System;
using UnityEngine;

/// <summary>
/// The start: loads scene 0 and plays a short scripted input through the whole game, printing what happens.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scenes.Register();
		Host.LoadLevel(0);
		Console.WriteLine("scene: " + Application.loadedLevelName);
	}
}
