/*
 * The first PlaySfxCrystalCharge starts the charge loop at its inspector volume, and repeat calls
 * during charging are ignored. StopSfxCrystal plays a random release clip and lets Update drain
 * the charge volume at 1/fadeOutTime per second.
 */
using UnityEngine;

public class SfxCrystal : MonoBehaviour {

	public AudioSource chargeSource;
	public float fadeOutTime;
	
	public AudioClip[] releaseSounds;
	public AudioSource releaseSource;
	
	int fileToPlay;
	public bool soundIsPlaying;
	bool soundStopper;
	float targetVolume;

	void Start(){
		targetVolume = chargeSource.volume;
	}


	public void PlaySfxCrystalCharge(){
		if(!soundIsPlaying) {
			soundIsPlaying = true;
			chargeSource.volume = targetVolume;
			chargeSource.Play();
			soundStopper = false;
		}
	}
	
	public void StopSfxCrystal(){
		soundIsPlaying = false;

		fileToPlay = Random.Range(0,releaseSounds.Length);
		releaseSource.PlayOneShot(releaseSounds[fileToPlay]);
	}

	void StopAudioSource(){
		chargeSource.Pause();
		soundStopper = true;
	}

	void Update(){
		if (!soundIsPlaying)
			chargeSource.volume -= Time.deltaTime * ( 1/(fadeOutTime) );

		// soundStopper makes the pause run once per charge rather than on every frame spent at
		// zero, and PlaySfxCrystalCharge clears it again.
		if(chargeSource.volume <= 0 && !soundStopper)
		{
			StopAudioSource();
		}
	}
}
