/*
 * StartSfxDash plays a random start one-shot and starts a loop that Update eases toward
 * dashLoopTargetVolume. StopSfxDash plays a random release one-shot and lets Update ease the loop
 * toward zero, pausing it at zero.
 */
using UnityEngine;

public class SfxPlayerDash : MonoBehaviour {

	//Loop Source
	public AudioSource dashLoopSource;
	[Range(0f, 1f)] 
	public float dashLoopTargetVolume;
	public float dashLoopFadeInSpeed;
	public float dashLoopFadeOutSpeed;

	bool dashLoopIsPlaying;

	//Event Source
	public AudioSource dashStartSource;
	public AudioClip[] dashStartAssets;

	public AudioSource dashReleaseSource;
	public AudioClip[] dashReleaseAssets;

	int dashEventToPlay;

	public void StartSfxDash(){
		//Start Event
		dashEventToPlay = Random.Range(0,dashStartAssets.Length);
		// The start event uses its own source, so it overlaps the loop instead of replacing it.
		dashStartSource.PlayOneShot(dashStartAssets[dashEventToPlay]);
		//Start Loop
		dashLoopSource.Play();
		dashLoopIsPlaying = true;

	}



	/// <summary>
	/// The release clip plays on dashReleaseSource.
	/// </summary>
	public void StopSfxDash(){
		//Release Event
		dashEventToPlay = Random.Range(0,dashReleaseAssets.Length);
		dashReleaseSource.PlayOneShot(dashReleaseAssets[dashEventToPlay]);
		
		dashLoopIsPlaying = false;
	}




	void Update(){
		// Each frame Lerp closes a deltaTime×speed share of the remaining gap, so at 60 fps with
		// speed 6 it closes 10 percent per frame.
		if(dashLoopIsPlaying)
		dashLoopSource.volume = Mathf.Lerp(dashLoopSource.volume, dashLoopTargetVolume, Time.deltaTime * dashLoopFadeInSpeed);
		
		else if(!dashLoopIsPlaying)
			dashLoopSource.volume = Mathf.Lerp(dashLoopSource.volume, 0f, Time.deltaTime * dashLoopFadeOutSpeed);
		
		// Because the loop is paused rather than stopped, a later StartSfxDash resumes it instead
		// of starting from the beginning.
		if(dashLoopSource.volume <= 0)
			dashLoopSource.Pause();

	}

}
