/*
 * While the dark attack is active, Update eases this object's sound toward tagetVolume. After
 * StopSfxDarkAttack it eases toward zero at fadeOutSpeed.
 */
using UnityEngine;

public class SfxPlayerDarkAttack : MonoBehaviour {

	[Range(0f, 1f)] 
	public float tagetVolume;

	public float fadeInSpeed;
	public float fadeOutSpeed;

	bool darkAttackIsPlaying;

	public void PlaySfxDarkAttack(){
		gameObject.audio.Play();
		darkAttackIsPlaying = true;
	}
	
	public void StopSfxDarkAttack(){
		darkAttackIsPlaying = false;
	}
	
	
	void Update () {
		if(darkAttackIsPlaying)
		gameObject.audio.volume = Mathf.Lerp(gameObject.audio.volume, tagetVolume, Time.deltaTime * fadeInSpeed);

		else if(!darkAttackIsPlaying)
			gameObject.audio.volume = Mathf.Lerp(gameObject.audio.volume, 0f, Time.deltaTime * fadeOutSpeed);

		// Pauses the source once its volume is at zero, so a faded-out attack stops consuming
		// playback.
		if(gameObject.audio.volume <= 0)
			gameObject.audio.Pause();
	}
}
