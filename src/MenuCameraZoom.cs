/*
 * Fades the menu camera in from a full overlay over three seconds and hides the cursor. It then
 * loops a coroutine that starts a move along the "Zoom" path, then one along the "Dezoom" path,
 * with a random wait of 15 to 29 seconds before each move and after the last.
 */
using UnityEngine;
using System.Collections;

public class MenuCameraZoom : MonoBehaviour 
{

	void Awake() 
	{
		iTween.Init (gameObject);


		iTween.CameraFadeAdd ();
		iTween.CameraFadeDepth (10);

		iTween.CameraFadeFrom (1f, 3);
        Screen.showCursor = false;
        StartCoroutine ("CamFX");
	}

	IEnumerator CamFX ()
	{
		yield return new WaitForSeconds(Random.Range(15, 30));
		// MoveTo returns at once, so the next wait counts from the start of this 30-to-59-second
		// move, not from its end.
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Zoom"), "time", Random.Range(30, 60), "easetype", iTween.EaseType.linear, "orienttopath", false, "lookahead", 0.5f));
		yield return new WaitForSeconds(Random.Range(15, 30));
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("Dezoom"), "time", Random.Range(30, 60), "easetype", iTween.EaseType.linear, "orienttopath", false, "lookahead", 0.5f));
		yield return new WaitForSeconds(Random.Range(15, 30));
		StartCoroutine ("CamFX");

	}
	
}
