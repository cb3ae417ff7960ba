/*
 * Intro ambience that starts silent. It fades up on PlayAmbientMusicIntro and fades down on
 * StopAmbientMusicIntro, then stops the source one second after the fade-out time. Update also
 * stops it when FightMusicPlayer.instance reports fight music playing while this track is on.
 */
using UnityEngine;
using System.Collections;

public class MusicAmbient_Intro : MonoBehaviour {

	public static MusicAmbient_Intro instance;

	float targetVolume;

	public float fadeInTime;
	public float fadeOutTime;

	private bool musicIsPlaying;



	void Awake(){
		instance = this;
	}
	
	
	
	void Start(){
		targetVolume = gameObject.audio.volume;
		gameObject.audio.volume = 0;

	}

	public void PlayAmbientMusicIntro(){
		musicIsPlaying = true;
		// Cancels a stop still pending from an earlier StopAmbientMusicIntro so that a quick
		// replay is not cut off.
		StopCoroutine("StopAudioSources");
		gameObject.audio.Play();
	}
	
	public void StopAmbientMusicIntro(){
		musicIsPlaying = false;
		StartCoroutine("StopAudioSources");
	}
	
	
	
	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(fadeOutTime+1);
		gameObject.audio.Stop();
	}




	void Update(){
		if(musicIsPlaying && gameObject.audio.volume <= targetVolume)
			gameObject.audio.volume += Time.deltaTime * ( 1/(fadeInTime) * targetVolume) ;
		
		if(!musicIsPlaying && gameObject.audio.volume >= 0)
			gameObject.audio.volume -= Time.deltaTime * ( 1/(fadeOutTime) * targetVolume) ;


		// The musicIsPlaying check makes this stop fire once, not on every frame of fight music.
		if(FightMusicPlayer.instance._isPlayingMusic && musicIsPlaying)
			StopAmbientMusicIntro();
	}


}
