/*
 * Plays random enemy one-shots. Call and attack clips share voiceSource, so they can overlap each
 * other, while disappearance clips use sfxSource. fileToPlay only holds the last chosen index.
 */
using UnityEngine;

public class Sfx_EnemyCacSounds : MonoBehaviour {

	//Target Detection
	public AudioClip[] callSounds;

	//Attack
	public AudioClip[] attackSounds;

	//VoiceSource
	public AudioSource voiceSource;


	//Disparition
	public AudioClip[] disparitionSounds;
	
	//SfxSource
	public AudioSource sfxSource;
	
	int fileToPlay;


	public void PlaySfxCall(){
		fileToPlay = Random.Range(0,callSounds.Length);
		voiceSource.PlayOneShot(callSounds[fileToPlay]);
	}
	

	public void PlaySfxAttack(){
		fileToPlay = Random.Range(0,attackSounds.Length);
		voiceSource.PlayOneShot(attackSounds[fileToPlay]);
	}
	
	
	public void PlaySfxDisparition(){
		fileToPlay = Random.Range(0,disparitionSounds.Length);
		sfxSource.PlayOneShot(disparitionSounds[fileToPlay]);
	}
}
