/*
 * Records the source's inspector volume, starts the sound silent on Awake, then each frame eases
 * it toward that volume by a fraction of deltaTime×fadeInSpeed.
 */
using UnityEngine;

public class PlayerSpawn_AudioFadeIn : MonoBehaviour {

	[Range(0f, 1f)] 
	float targetVolume;

	bool isPlaying;
	

	public float fadeInSpeed;
	
	void Awake(){
		targetVolume = gameObject.audio.volume;
		gameObject.audio.volume = 0;
		gameObject.audio.Play();
		isPlaying = true;
	}
	
	void Update () {
		if(isPlaying)
		gameObject.audio.volume = Mathf.Lerp(gameObject.audio.volume, targetVolume, Time.deltaTime * fadeInSpeed);
	}
}
