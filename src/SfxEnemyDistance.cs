/*
 * Plays a random death or disappearance clip as a one-shot, each on its own source so the two can
 * overlap.
 */
using UnityEngine;

public class SfxEnemyDistance : MonoBehaviour {

	//Death
	public AudioClip[] deathSounds;
	public AudioSource deathSource;
	int deathSoundToPlay;
	
	
	//Disparition
	public AudioClip[] disparitionSounds;
	public AudioSource disparitionSource;
	int disparitionSoundToPlay;
	
	
	public void PlaySfxDeath(){
		// The int form of Random.Range excludes the upper bound, so the index stays within a
		// non-empty array.
		deathSoundToPlay = Random.Range(0,deathSounds.Length);
		deathSource.PlayOneShot(deathSounds[deathSoundToPlay]);
	}
	
	public void PlaySfxDisparition(){
		disparitionSoundToPlay = Random.Range(0,disparitionSounds.Length);
		disparitionSource.PlayOneShot(disparitionSounds[disparitionSoundToPlay]);
	}
}
