/*
 * Plays one random explosion clip as soon as the object starts, and destroys the object once the
 * source stops playing.
 */
using UnityEngine;

public class SfxLightBomb : MonoBehaviour {

	public AudioClip[] lightBombExplosionAssets;

	void Start(){
		PlaySfxLightBombExplosion();
		}

	public void PlaySfxLightBombExplosion(){
		audio.clip = lightBombExplosionAssets[Random.Range(0, lightBombExplosionAssets.Length)];
		audio.Play();
	}
	
	void Update () {
		if(!audio.isPlaying){
		Destroy(gameObject);
	
		}
	}
}
