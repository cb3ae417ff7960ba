/*
 * Schedules random one-shot clips like Granulator, but is started and stopped by calls instead of
 * triggers.
 */
using UnityEngine;

public class GranulatorWithMethod : MonoBehaviour
{

	public AudioClip[] audioAssets;
	
	[Range(0.0f, 30.0f)]
	public float initialDelay;

	[Range (0.0f, 30.0f)]
	public float minSpawnTime;

	[Range (0.0f, 30.0f)]
	public float maxSpawnTime;

	 int fileToPlay;
	 
	public void StartGranulator ()
	{
		// The interval is drawn once per call: min 2 and max 6 might give 4.3 s for every repeat.
		// A second call without a stop adds another schedule.
		InvokeRepeating("Granulate", initialDelay, Random.Range(minSpawnTime, maxSpawnTime));
		print("StartGranulate");
	}

	public void StopGranulator ()
	{
		CancelInvoke("Granulate");
	}
	
	void Granulate ()
	{
		fileToPlay = Random.Range(0, audioAssets.Length);
		gameObject.audio.PlayOneShot(audioAssets[fileToPlay]);
	}


}
