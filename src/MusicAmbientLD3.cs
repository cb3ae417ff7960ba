/*
 * Fades this object's ambient track in from silence when PlayMusicLD3 runs. StopMusicLD3 fades it
 * out and logs the stop. After fadeOutTime it pauses the source, unless the music was restarted in
 * the meantime. Other scripts reach it through the static instance.
 */
using UnityEngine;
using System.Collections;

public class MusicAmbientLD3 : MonoBehaviour {

	public static MusicAmbientLD3 instance;

	float targetVolume;

	private bool musicIsPlaying;
	private bool retrigger;

	public float fadeInTime;
	public float fadeOutTime;



	void Awake(){
		instance = this;
	}
	
	
	
	void Start(){
		targetVolume = gameObject.audio.volume;
	}
	
	

	public void PlayMusicLD3(){
		musicIsPlaying = true;
		retrigger = true;
		gameObject.audio.volume = 0;
		gameObject.audio.Play();
	}

	public void StopMusicLD3(){
		musicIsPlaying = false;
		retrigger = false;
		StartCoroutine("StopAudioSources");
		Debug.Log("Stop Music LD3");
	}
	


	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(fadeOutTime);
		// retrigger is true again only if PlayMusicLD3 ran during the wait, and in that case the
		// pause is skipped.
		if(!retrigger) gameObject.GetComponent<AudioSource>().Pause();
		StopCoroutine("StopAudioSources");
	}

	
	void Update(){
		if(musicIsPlaying && gameObject.audio.volume <= targetVolume)
			gameObject.audio.volume += Time.deltaTime * ( 1/(fadeInTime) * targetVolume) ;
		
		if(!musicIsPlaying && gameObject.audio.volume > 0)
			gameObject.audio.volume -= Time.deltaTime * ( 1/(fadeOutTime) * targetVolume) ;
	}
	
	
}
