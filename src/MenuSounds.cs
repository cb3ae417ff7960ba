/*
 * Each PlaySfx method picks a random clip from its array and plays it as a one-shot on its own
 * source, so rapid calls layer instead of cutting each other off. PlaySfxGameStart plays the start
 * sound and clears the music flag, after which Update eases the menu music toward silence.
 */
using UnityEngine;

public class MenuSounds : MonoBehaviour {

	public AudioSource sourceMusic;
	public float musicFadeOutSpeed;

	public AudioSource sourceHighlight;
	public AudioClip[] assetsHighlight;
	
	public AudioSource sourceSelect;
	public AudioClip[] assetsSelect;
	
	public AudioSource sourceReturn;
	public AudioClip[] assetsReturn;
	
	public AudioSource sourceJauge;
	public AudioClip[] assetsJauge;

	public AudioSource sourceGameStart;

	int fileToPlay;
	bool musicIsPlaying;

	void Start(){
		musicIsPlaying = true;
	}

	public void PlaySfxHighlight(){
		fileToPlay = Random.Range(0,assetsHighlight.Length);
		sourceHighlight.PlayOneShot(assetsHighlight[fileToPlay]);
	}

	public void PlaySfxSelect(){
		fileToPlay = Random.Range(0,assetsSelect.Length);
		sourceSelect.PlayOneShot(assetsSelect[fileToPlay]);
	}
	
	public void PlaySfxReturn(){
		fileToPlay = Random.Range(0,assetsReturn.Length);
		sourceReturn.PlayOneShot(assetsReturn[fileToPlay]);
	}

	public void PlaySfxJauge(){
		fileToPlay = Random.Range(0,assetsJauge.Length);
		sourceJauge.PlayOneShot(assetsJauge[fileToPlay]);
	}
	
	public void PlaySfxGameStart(){
		musicIsPlaying = false;
		sourceGameStart.Play();
	}

	void Update(){
		
		// Lerp keeps 1 minus deltaTime×speed of the volume each frame. As long as that factor
		// stays below 1, the volume approaches zero without reaching it exactly.
		if(!musicIsPlaying)
		sourceMusic.volume = Mathf.Lerp(sourceMusic.volume, 0, Time.deltaTime * musicFadeOutSpeed);
	}

}
