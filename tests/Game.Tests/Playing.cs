using UnityEngine;

/// <summary>How the tests get into "Main": the intro skipped through the game's own switch.</summary>
static class Playing
{
	/// <summary>
	/// Builds "Main" with the intro skipped and, when tutorialOver, the tutorial at the state it ends in;
	/// a yAxis is saved before the load. Start has not run yet: the caller places what it needs, then steps.
	/// </summary>
	public static GameObject Main (bool tutorialOver = true, string yAxis = null)
	{
		Scenes.Register();
		if (yAxis != null)
			PlayerPrefs.SetString("YAxis", yAxis);
		Host.LoadLevel("Main");
		Object.FindObjectOfType<IntroductionFTUE>().skipIntro = true;
		if (tutorialOver)
			Object.FindObjectOfType<FTUE>().ftueCurrentState = 99;
		return GameObject.FindWithTag("Player");
	}

	/// <summary>Holds a button for one frame, then releases it for one.</summary>
	public static void Press (string button)
	{
		Host.SetButton(button, true);
		Host.Step();
		Host.SetButton(button, false);
		Host.Step();
	}

	/// <summary>Stands her a distance in front of an enemy (facing it along +z) and aims the right stick at it, as a player tracks it.</summary>
	public static GameObject Face (string enemy, float distance, float seconds = 1f)
	{
		GameObject e = GameObject.Find(enemy);
		GameObject.FindWithTag("Player").transform.position = e.transform.position - new Vector3(0f, 0f, distance);
		Transform at = e.transform.FindChild("Cube") ?? e.transform;
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			Vector3 v = Camera.main.WorldToViewportPoint(at.position);
			Host.SetAxis("VerticalLook", Mathf.Clamp((v.y - 0.5f) * 4f, -1f, 1f));
			Host.SetAxis("HorizontalLook", Mathf.Clamp((v.x - 0.5f) * 4f, -1f, 1f));
			Host.Step();
		}
		Host.SetAxis("VerticalLook", 0f);
		Host.SetAxis("HorizontalLook", 0f);
		return e;
	}
}
