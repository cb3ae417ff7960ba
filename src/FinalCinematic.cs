using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the ending when the player enters this trigger, then loads the "EndOfPrologue" scene. The
/// music fades alongside the timed sequence: two dialogue lines, a cinematic camera fade, then the
/// level load.
/// </summary>
public class FinalCinematic : MonoBehaviour {
	
	private GameObject _dashGaugeBG;

	public Texture endFR;
	public Texture endEN;

	private bool _isPlaying;

	void Start () {

		_dashGaugeBG = GameObject.Find("gauge_BG");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider other) {

		// _isPlaying is never reset, so a later entry cannot start the sequence a second time.
		if(other.tag == "Player" && !_isPlaying) {
			_isPlaying = true;
			StartCoroutine("EndCinematic");
		}

	}

	
	IEnumerator EndCinematic() {
		
		// Runs alongside this sequence and is not awaited.
		StartCoroutine(FadeMusic());

		ObjectifsImgHolder.instance.Disable();

		if (_dashGaugeBG != null) {
			_dashGaugeBG.SetActive(false);
		}
		
		// Timeline: dialogue 8 at 1 s, dialogue 9 at 5 s, dialogues hidden and camera fade at 9 s,
		// scene load at 13 s.
		yield return new WaitForSeconds(1f);

		DialoguesHolder.instance.Enable();
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[8];
		DialogMorrigan.instance.PlayDialMorrigan(8);

		yield return new WaitForSeconds(4f);

		DialoguesHolder.instance.Enable();
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[9];
		DialogEimera.instance.PlayDialEimera(9);

		yield return new WaitForSeconds(4f);

		DialoguesHolder.instance.Disable();

		TimeManager.instance.DoCinematic();
		PFA_CamControl3.instance.StartCoroutine("CameraEndFade");

		yield return new WaitForSeconds(4f);

		MusicAmbientBridge.instance.StopMusicBridge();
		Application.LoadLevel("EndOfPrologue");
	}
	
	
	IEnumerator FadeMusic() {
		
		while(MusicAmbientBridge.instance.loopSource.volume > 0.15f) {
			// Lowers the volume by 0.5 per second. Starting from 1.0, it reaches 0.15 in about 1.7
			// s.
			MusicAmbientBridge.instance.loopSource.volume -= Time.deltaTime / 2;
			yield return 0;
		}
		
		// The last step can overshoot below 0.15, so the volume is set back to exactly 0.15.
		MusicAmbientBridge.instance.loopSource.volume = 0.15f;
		
	}
}
