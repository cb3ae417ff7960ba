/*
 * Plays a random shot clip on this object's audio source as soon as it starts, and a random impact
 * clip when SfxShootImpact is called.
 */
using UnityEngine;

public class SfxShootEnemyDistance : MonoBehaviour {

	//Shoot
	public AudioClip[] shootSounds;
	public AudioClip[] impactSounds;
	int fileToPlay;

	void Start(){
		fileToPlay = Random.Range(0,shootSounds.Length);
		gameObject.audio.PlayOneShot(shootSounds[fileToPlay]);
	}
	
	public void SfxShootImpact(){
		fileToPlay = Random.Range(0,impactSounds.Length);
		gameObject.audio.PlayOneShot(impactSounds[fileToPlay]);
	}
}
