using UnityEngine;

public static partial class Scenes
{
	static void MainScene ()
	{
		MainPowers();
		MainEnemies();
		MainStory();
		MainSound();
	}
}
