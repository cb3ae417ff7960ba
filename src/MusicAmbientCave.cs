/*
 * PlayMusicCave restarts this object's ambient track from silence, and Update brings it back to
 * its starting volume over fadeInTime. StopMusicCave fades it down over fadeOutTime and then
 * pauses it. The static instance lets other scripts reach it.
 */
using UnityEngine;
using System.Collections;

public class MusicAmbientCave : MonoBehaviour {

	public static MusicAmbientCave instance;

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
	

	public void PlayMusicCave(){
		musicIsPlaying = true;
		retrigger = true;
		gameObject.audio.volume = 0;
		gameObject.audio.Play();
	}

	public void StopMusicCave(){
		musicIsPlaying = false;
		retrigger = false;
		StartCoroutine("StopAudioSources");
	}



	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(fadeOutTime);
		// If PlayMusicCave runs during the fade-out, it sets retrigger again, so this delayed
		// pause is skipped and the restarted music keeps playing.
		if(!retrigger) gameObject.audio.Pause();
		StopCoroutine("StopAudioSources");
	}




	void Update(){
		if(musicIsPlaying && gameObject.audio.volume <= targetVolume)
			gameObject.audio.volume += Time.deltaTime * ( 1/(fadeInTime) * targetVolume) ;
		
		if(!musicIsPlaying && gameObject.audio.volume > 0)
			gameObject.audio.volume -= Time.deltaTime * ( 1/(fadeOutTime) * targetVolume) ;
	}


}
