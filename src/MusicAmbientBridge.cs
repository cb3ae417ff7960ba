/*
 * Plays an intro clip and, after introTime, starts a loop that Update fades up to its inspector
 * volume. Stopping cancels a pending loop start, stops the intro, fades the loop down and pauses
 * it after loopFadeOutTime. Awake exposes the component through the static instance so other
 * scripts can call it.
 */
using UnityEngine;
using System.Collections;

public class MusicAmbientBridge : MonoBehaviour {

	public static MusicAmbientBridge instance;

	public AudioSource introSource;
	

	public AudioSource loopSource;
	public float loopFadeInTime;
	public float loopFadeOutTime;
	public float introTime;
	private float loopTargetVolume;

	private bool musicIsPlaying;


	void Awake(){
		instance = this;
	}
	
	void Start(){
		loopTargetVolume = loopSource.volume;

	}

	public void PlayMusicBridge(){
		introSource.Play();
		StartCoroutine("IntroLoopDelay");
	}

	public void StopMusicBridge(){
		musicIsPlaying = false;
		// Cancelling the pending start keeps a stop made during the intro from having the loop
		// begin afterward.
		StopCoroutine("IntroLoopDelay");
		introSource.Stop();
		StartCoroutine("StopAudioSources");
	}

	IEnumerator IntroLoopDelay(){
		yield return new WaitForSeconds(introTime);
		musicIsPlaying = true;
		loopSource.Play();
	}

	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(loopFadeOutTime);
		loopSource.Pause();	
	}

	void Update(){
		if(musicIsPlaying && loopSource.volume <= loopTargetVolume)
			loopSource.volume += Time.deltaTime * ( 1/(loopFadeInTime) * loopTargetVolume) ;
		
		if(!musicIsPlaying && loopSource.volume > 0)
			loopSource.volume -= Time.deltaTime * ( 1/(loopFadeOutTime) * loopTargetVolume) ;
	}


}
