/*
 * Plays random clips from audioAssets while a Player-tagged collider is inside this trigger. The
 * repeat interval is drawn once per entry, between minSpawnTime and maxSpawnTime, so it stays
 * fixed until the next entry. Leaving the trigger cancels it.
 */
using UnityEngine;

public class Granulator : MonoBehaviour
{

	public AudioClip[] audioAssets;
	
	[Range(0.0f, 30.0f)]
	public float initialDelay;

	[Range (0.0f, 30.0f)]
	public float minSpawnTime;

	[Range (0.0f, 30.0f)]
	public float maxSpawnTime;

	 int fileToPlay;
	
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			InvokeRepeating("Granulate", initialDelay, Random.Range(minSpawnTime, maxSpawnTime));
			print("StartGranulate");
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player")
		{
			CancelInvoke("Granulate");
		}
	}
	
	void Granulate ()
	{
		fileToPlay = Random.Range(0, audioAssets.Length);
		gameObject.audio.PlayOneShot(audioAssets[fileToPlay]);
	}


}
