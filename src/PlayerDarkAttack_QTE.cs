/*
 * Dark attack audio, exposed through the static instance. PlaySfxDarkAttack restarts a loop from
 * silence and Update fades it up over fadeInTime. StopSfxDarkAttack fades it down and pauses it
 * after fadeOutTime. PlaySfxDarkQte plays a random one-shot on a separate source, independent of
 * the loop.
 */
using UnityEngine;
using System.Collections;

public class PlayerDarkAttack_QTE : MonoBehaviour {

	public static PlayerDarkAttack_QTE instance;

	//Loop Sound
	public AudioSource loopSource;
	float loopTargetVolume;
	
	public float fadeInTime;
	public float fadeOutTime;

	bool loopIsPlaying;

	//Event Sound
	public AudioSource qteSource;
	public AudioClip[] qteClips;
	int fileToPlay;

	void Awake(){
		instance = this;
	}

	void Start(){
		loopTargetVolume = loopSource.volume;

	}

	public void PlaySfxDarkAttack(){
		loopSource.volume=0f;
		loopSource.Play();
		loopIsPlaying = true;
	}

	public void StopSfxDarkAttack(){
		loopIsPlaying = false;
		StartCoroutine("StopAudioSources");
	}

	public void PlaySfxDarkQte(){
		fileToPlay = Random.Range(0,qteClips.Length);
		qteSource.PlayOneShot(qteClips[fileToPlay]);
	}

	IEnumerator StopAudioSources(){
		yield return new WaitForSeconds(fadeOutTime);
		// Checked after the wait so that a PlaySfxDarkAttack made during the fade-out keeps the
		// loop running.
		if(!loopIsPlaying)
		{
			loopSource.Pause();	
			StopCoroutine("StopAudioSources");
		}
	}
	
	void Update(){
		// The step is target/fadeInTime per second, so a target of 0.5 with fadeInTime 0.5 rises 1
		// per second.
		if(loopIsPlaying && loopSource.volume <= loopTargetVolume)
			loopSource.volume += Time.deltaTime * ( 1/(fadeInTime) * loopTargetVolume) ;
		
		if(!loopIsPlaying && loopSource.volume > 0)
			loopSource.volume -= Time.deltaTime * ( 1/(fadeOutTime) * loopTargetVolume) ;
	}
}
