/*
 * StartDarkStun plays a random start one-shot and starts a loop that Update fades up to its
 * inspector volume. ReleaseDarkStun fades the loop down, plays a soft or hard release clip chosen
 * by releaseType, and pauses the loop after darkStunLoopFadeOutTime.
 */
using UnityEngine;
using System.Collections;

public class SfxPlayerDarkStun : MonoBehaviour {

	public enum ReleaseType {Soft, Hard};
	public ReleaseType releaseType;

	//Loop Source
	public AudioSource darkStunLoopSource;
	[Range(0f, 1f)] 
	float darkStunLoopTargetVolume;
	bool darkStunLoopIsPlaying;
	public float darkStunLoopFadeInTime;
	public float darkStunLoopFadeOutTime;

	//Event Sound
	public AudioSource darkStunEventSource;
	public AudioClip[] darkStunStart;
	public AudioClip[] darkStunReleaseSoft;
	public AudioClip[] darkStunReleaseHard;
	int darkStunEventToPlay;



	
	void Start(){
		// The loop's inspector volume becomes both the fade-in ceiling and the basis of the
		// fade-out rate.
		darkStunLoopTargetVolume = darkStunLoopSource.volume;
	}
	
	public void StartDarkStun(){
		darkStunEventToPlay = Random.Range(0,darkStunStart.Length);
		darkStunEventSource.PlayOneShot(darkStunStart[darkStunEventToPlay]);
		// The loop resumes at whatever volume the last fade-out left rather than being reset to
		// zero.
		darkStunLoopSource.Play();
		darkStunLoopIsPlaying = true;
	}
	
	public void ReleaseDarkStun(){
		darkStunLoopIsPlaying = false;
		StartCoroutine("StopAudioSources");
		
		// Only the two named release types play a clip, and any other value releases silently.
		if(releaseType == ReleaseType.Soft){
			darkStunEventToPlay = Random.Range(0,darkStunReleaseSoft.Length);
			darkStunEventSource.PlayOneShot(darkStunReleaseSoft[darkStunEventToPlay]);
		}
		else if(releaseType == ReleaseType.Hard){
			darkStunEventToPlay = Random.Range(0,darkStunReleaseHard.Length);
			darkStunEventSource.PlayOneShot(darkStunReleaseHard[darkStunEventToPlay]);
		}
	}
	
	
	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(darkStunLoopFadeOutTime);
		// Checked after the wait so that a StartDarkStun made during the fade-out keeps the loop
		// running.
		if(!darkStunLoopIsPlaying)
		{
			darkStunLoopSource.Pause();	
			StopCoroutine("StopAudioSources");
		}
	}
	
	
	
	void Update(){
		// The step is target/fadeInTime per second, so a target of 0.6 with a 3-second fade climbs
		// 0.2 per second.
		if(darkStunLoopIsPlaying && darkStunLoopSource.volume <= darkStunLoopTargetVolume)
			darkStunLoopSource.volume += Time.deltaTime * ( 1/(darkStunLoopFadeInTime) * darkStunLoopTargetVolume) ;
		
		if(!darkStunLoopIsPlaying && darkStunLoopSource.volume >= 0)
			darkStunLoopSource.volume -= Time.deltaTime * ( 1/(darkStunLoopFadeOutTime) * darkStunLoopTargetVolume) ;
	}
}
