/*
 * TurnOnSfx plays a random ignition one-shot. PlaySfx restarts the fire loop from silence, and
 * Update raises it to its inspector volume over fadeInTime. StopSfx makes Update pause the loop
 * right away, with no fade-out.
 */
using UnityEngine;

public class SfxFire : MonoBehaviour {

	public AudioSource fireOnSource;
	public AudioClip[] fireOnSounds;
	
	
	public AudioSource fireLoopSource;
	[Range(0f, 1f)] 
	float loopTargetVolume;

	public float fadeInTime;

	int fileToPlay;
	bool sfxFireIsPlaying;


	void Start(){
		// The loop's inspector volume is stored as the fade-in ceiling before any call to PlaySfx
		// zeroes it.
		loopTargetVolume = fireLoopSource.volume;
	}
	

	public void TurnOnSfx(){
			fileToPlay = Random.Range(0,fireOnSounds.Length);
			fireOnSource.PlayOneShot(fireOnSounds[fileToPlay]);

	}

	public void PlaySfx(){
		fireLoopSource.volume=0f;
		fireLoopSource.Play();
		sfxFireIsPlaying = true;
	}

	public void StopSfx(){
		sfxFireIsPlaying = false;
	}

	void Update(){
		if(sfxFireIsPlaying && fireLoopSource.volume <= loopTargetVolume)
			fireLoopSource.volume += Time.deltaTime * ( 1/(fadeInTime) * loopTargetVolume) ;

		if(!sfxFireIsPlaying)
			{
			fireLoopSource.Pause();
			}
			}
}
