/*
 * Fades two looping wind sources in and out and starts or stops a crows granulator with them.
 * Playing starts the loops and the crows at once. Stopping halts the crows immediately, lets
 * Update ramp the loops down, and pauses them after fadeOutTime unless a replay set retrigger
 * first.
 */
using UnityEngine;
using System.Collections;

public class Amb2d_ExteriorWithTrees : MonoBehaviour
{

	public float fadeInTime;
	public float fadeOutTime;

	public GameObject windBase;
	float windBaseTargetVolume;

	public GameObject windInTrees;
	float windInTreesTargetVolume;
	
	public GameObject Crows;
	GranulatorWithMethod crowsGranulator;
	
	bool soundIsPlaying;
	bool retrigger;

	// Use this for initialization
	void Start ()
	{
		windBaseTargetVolume = windBase.audio.volume;
		windInTreesTargetVolume = windInTrees.audio.volume;
		// Looked up once here, so Crows needs a GranulatorWithMethod before Start runs, or the
		// later calls throw.
		crowsGranulator = Crows.GetComponent<GranulatorWithMethod>();
		windBase.audio.volume = 0;
		windInTrees.audio.volume = 0;
	}
	
	public void PlayAmbExteriorWithTrees()
	{
		retrigger = true;
		windBase.audio.Play();
		windInTrees.audio.Play();
		soundIsPlaying = true;
		crowsGranulator.StartGranulator();
	}

	public void StopAmbExteriorWithTrees()
	{
		retrigger = false;
		soundIsPlaying = false;
		crowsGranulator.StopGranulator();
		StartCoroutine("StopAudioSources");
	}
	
	IEnumerator StopAudioSources()
	 {
	 	yield return new WaitForSeconds(fadeOutTime);
		if(!retrigger)
		{
			windBase.audio.Pause();
			windInTrees.audio.Pause();
		}
	 }
	
	// Update is called once per frame
	void Update ()
	{
		// Runs while playing and the volume has not passed its target. Each frame adds deltaTime ×
		// target / fadeInTime.
		if(soundIsPlaying == true && windBase.audio.volume <= windBaseTargetVolume)
		{
			windBase.audio.volume += Time.deltaTime * (1/fadeInTime*windBaseTargetVolume);
		}
		
		if(soundIsPlaying == true && windInTrees.audio.volume <= windInTreesTargetVolume)
		{
			windInTrees.audio.volume += Time.deltaTime * (1/fadeInTime*windInTreesTargetVolume);
		}
				
		if(soundIsPlaying == false && windBase.audio.volume >= 0)
		{
			windBase.audio.volume -= Time.deltaTime * (1/fadeOutTime*windBaseTargetVolume);
		}
		
		if(soundIsPlaying == false && windInTrees.audio.volume >= 0)
		{
			windInTrees.audio.volume -= Time.deltaTime * (1/fadeOutTime*windInTreesTargetVolume);
		}
	}
}
