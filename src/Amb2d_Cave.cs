/*
 * Plays a layered cave ambience: two looping sources that fade between silence and their Inspector
 * volume, plus two GranulatorWithMethod components for random one-shots. PlayAmbCave and
 * StopAmbCave only flip soundIsPlaying and retrigger and start or stop the granulators. Update
 * does the fading every frame, and a delayed coroutine pauses the loops once the fade-out should
 * be over. Start must run before either call, since it caches the targets and the granulators.
 */
using UnityEngine;
using System.Collections;

public class Amb2d_Cave : MonoBehaviour
{
	public GameObject waterDrips;
	public GameObject drone;
	public GameObject windGusts;
	public GameObject bats;
	public float fadeInTime;
	public float fadeOutTime;

	float waterDripsTargetVolume;
	float droneTargetVolume;

	GranulatorWithMethod windGustsGranulator;
	GranulatorWithMethod batsGranulator;

	bool soundIsPlaying;
	/// <summary>
	/// Set by play and cleared by stop. The delayed pause checks it, so a replay during the wait
	/// keeps the loops running.
	/// </summary>
	bool retrigger;

	// Use this for initialization
	void Start ()
	{
		// The Inspector volume is the fade-in target; the sources start silent so the first play
		// fades in.
		waterDripsTargetVolume = waterDrips.audio.volume;
		droneTargetVolume = drone.audio.volume;
		waterDrips.audio.volume = 0;
		drone.audio.volume = 0;
		windGustsGranulator = windGusts.GetComponent<GranulatorWithMethod>();
		batsGranulator = bats.GetComponent<GranulatorWithMethod>();
	}
	
	public void PlayAmbCave()
	{
		retrigger = true;
		waterDrips.audio.Play();
		drone.audio.Play();
		windGustsGranulator.StartGranulator();
		batsGranulator.StartGranulator();
		soundIsPlaying = true;
	}

	public void StopAmbCave()
	{
		retrigger = false;
		soundIsPlaying = false;
		windGustsGranulator.StopGranulator();
		batsGranulator.StopGranulator();
		StartCoroutine("StopAudioSources");
	}
	
	IEnumerator StopAudioSources()
	 {
	 	// The extra second gives the fade-out time to finish before the pause.
	 	yield return new WaitForSeconds(fadeOutTime+1);
		if(!retrigger)
		{
			waterDrips.audio.Pause();
			drone.audio.Pause();
		}
	 }
	
	// Update is called once per frame
	void Update ()
	{
		if(soundIsPlaying == true && waterDrips.audio.volume <= waterDripsTargetVolume)
		{
			// The step is target / fadeInTime per second. A target of 0.8 with a fadeInTime of 2
			// adds 0.4 per second, about 0.0067 per frame at 60 fps, so the last step can pass 0.8
			// slightly.
			waterDrips.audio.volume += Time.deltaTime * (1/fadeInTime*waterDripsTargetVolume);
		}
		
		if(soundIsPlaying == true && drone.audio.volume <= droneTargetVolume)
		{
			drone.audio.volume += Time.deltaTime * (1/fadeInTime*droneTargetVolume);
		}
		
		if(soundIsPlaying == false && waterDrips.audio.volume >= 0)
		{
			waterDrips.audio.volume -= Time.deltaTime * (1/fadeOutTime*waterDripsTargetVolume);
		}
		
		if(soundIsPlaying == false && drone.audio.volume >= 0)
		{
			drone.audio.volume -= Time.deltaTime * (1/fadeOutTime*droneTargetVolume);
		}
	}	
}
