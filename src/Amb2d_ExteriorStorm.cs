/*
 * Fades three looping wind sources together between silence and the volumes set on them in the
 * Inspector. Play and stop only set flags. Update ramps each volume up or down every frame at a
 * rate scaled to its own target, so all three reach their targets together. A coroutine pauses the
 * sources once fadeOutTime has passed, unless play was called again in that window.
 */
using UnityEngine;
using System.Collections;

public class Amb2d_ExteriorStorm : MonoBehaviour
{
	public float fadeInTime;
	public float fadeOutTime;

	public GameObject windStormy;
	float windStormyTargetVolume;

	public GameObject windCorridor;
	float windCorridorTargetVolume;

	public GameObject windInTrees;
	float windInTreesTargetVolume;

	bool soundIsPlaying;
	bool retrigger;

	// Use this for initialization
	void Start ()
	{
		// The Inspector volumes are cached before being zeroed. They are both the fade-in targets
		// and the base of the per-second step.
		windStormyTargetVolume = windStormy.audio.volume;
		windCorridorTargetVolume = windCorridor.audio.volume;
		windInTreesTargetVolume = windInTrees.audio.volume;
		// All three start silent so the first play fades them in.
		windStormy.audio.volume = 0;
		windCorridor.audio.volume = 0;
		windInTrees.audio.volume = 0;
	}
	
	public void PlayAmbExteriorStorm()
	{
		retrigger = true;
		windStormy.audio.Play();
		windCorridor.audio.Play();
		windInTrees.audio.Play();
		soundIsPlaying = true;
	}

	public void StopAmbExteriorStorm()
	{
		retrigger = false;
		soundIsPlaying = false;
		StartCoroutine("StopAudioSources");
	}
	
	IEnumerator StopAudioSources()
	 {
	 	yield return new WaitForSeconds(fadeOutTime);
		if(!retrigger)
		{
			windStormy.audio.Pause();
			windCorridor.audio.Pause();
			windInTrees.audio.Pause();
		}
	 }
	
	// Update is called once per frame
	void Update ()
	{
		if(soundIsPlaying == true && windStormy.audio.volume <= windStormyTargetVolume)
		{
			windStormy.audio.volume += Time.deltaTime * (1/fadeInTime*windStormyTargetVolume);
		}
		
		if(soundIsPlaying == true && windCorridor.audio.volume <= windCorridorTargetVolume)
		{
			windCorridor.audio.volume += Time.deltaTime * (1/fadeInTime*windCorridorTargetVolume);
		}
		
		if(soundIsPlaying == true && windInTrees.audio.volume <= windInTreesTargetVolume)
		{
			windInTrees.audio.volume += Time.deltaTime * (1/fadeInTime*windInTreesTargetVolume);
		}
				
		if(soundIsPlaying == false && windStormy.audio.volume >= 0)
		{
			// Fade-out mirrors fade-in. A target of 0.6 with a fadeOutTime of 3 removes 0.2 per
			// second and reaches zero in about 3 seconds.
			windStormy.audio.volume -= Time.deltaTime * (1/fadeOutTime*windStormyTargetVolume);
		}
		
		if(soundIsPlaying == false && windCorridor.audio.volume >= 0)
		{
			windCorridor.audio.volume -= Time.deltaTime * (1/fadeOutTime*windCorridorTargetVolume);
		}
		
		if(soundIsPlaying == false && windInTrees.audio.volume >= 0)
		{
			windInTrees.audio.volume -= Time.deltaTime * (1/fadeOutTime*windInTreesTargetVolume);
		}
	}
}
