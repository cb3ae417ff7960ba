/*
 * Fades one looping wind source in and out, with Update doing the volume ramp, and drives a
 * granulator for random gusts. The granulator starts on play. On stop it is not halted at once: it
 * stops together with the pause, after the fade-out delay, and only if no replay came in
 * meanwhile.
 */
using UnityEngine;
using System.Collections;

public class Amb2d_ExteriorCorridor : MonoBehaviour
{

	public float fadeInTime;
	public float fadeOutTime;

	public GameObject windCorridor;
	float windCorridorTargetVolume;

	public GameObject windGusts;
	GranulatorWithMethod windGustsGranulator;
	
	bool soundIsPlaying;
	bool retrigger;

	// Use this for initialization
	void Start ()
	{
		windCorridorTargetVolume = windCorridor.audio.volume;
		windGustsGranulator = windGusts.GetComponent<GranulatorWithMethod>();
		windCorridor.audio.volume = 0;
	}
	
	public void PlayAmbExteriorCorridor()
	{
		retrigger = true;
		windCorridor.audio.Play();
		soundIsPlaying = true;
		windGustsGranulator.StartGranulator();
	}

	public void StopAmbExteriorCorridor()
	{
		retrigger = false;
		soundIsPlaying = false;
		StartCoroutine("StopAudioSources");
	}
	
	IEnumerator StopAudioSources()
	{
	 	// The wait is exactly the fade-out time. If play is called during the wait, retrigger is
	 	// true again and both keep running.
	 	yield return new WaitForSeconds(fadeOutTime);
		if(!retrigger)
		{
			windCorridor.audio.Pause();
			windGustsGranulator.StopGranulator();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(soundIsPlaying == true && windCorridor.audio.volume <= windCorridorTargetVolume)
		{
			windCorridor.audio.volume += Time.deltaTime * (1/fadeInTime*windCorridorTargetVolume);
		}
				
		if(soundIsPlaying == false && windCorridor.audio.volume >= 0)
		{
			windCorridor.audio.volume -= Time.deltaTime * (1/fadeOutTime*windCorridorTargetVolume);
		}
	}
}
