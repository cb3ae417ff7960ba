/*
 * While the light AOE is active, Update eases this object's sound toward tagetVolume. After
 * StopSfxLightAoe it eases the sound toward zero at fadeOutSpeed.
 */
using UnityEngine;

public class SFXPlayerLightAOE : MonoBehaviour {

	[Range(0f, 1f)] 
	public float tagetVolume;
	
	public float fadeInSpeed;
	public float fadeOutSpeed;

	bool lightAoeIsPlaying;

	public void PlaySfxLightAoe(){
		gameObject.audio.Play();
		lightAoeIsPlaying = true;
	}
	
	public void StopSfxLightAoe(){
		lightAoeIsPlaying = false;
	}


	void Update () {
		if(lightAoeIsPlaying)
			gameObject.audio.volume = Mathf.Lerp(gameObject.audio.volume, tagetVolume, Time.deltaTime * fadeInSpeed);
		
		else if(!lightAoeIsPlaying)
			gameObject.audio.volume = Mathf.Lerp(gameObject.audio.volume, 0f, Time.deltaTime * fadeOutSpeed);
		
		// The source pauses whenever its volume sits at zero.
		if(gameObject.audio.volume <= 0)
			gameObject.audio.Pause();
	}
}
