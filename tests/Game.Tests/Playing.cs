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
}
