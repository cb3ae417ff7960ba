/*
 * Registers itself as the singleton at Start and persists across scene loads; holds clip arrays
 * per action, and pickRandomSound returns a random element.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioClip[] dashing;

	public AudioClip[] releaseDash;

	public AudioClip[] climbing;

	public AudioClip[] shooting;

	private void Start()
	{
		SoundManager.instance = this;
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void Update()
	{
	}

	public AudioClip pickRandomSound(AudioClip[] tableOfSounds)
	{
		// The integer Range excludes its upper bound, so any index from 0 to Length−1 can be
		// chosen; an empty array throws.
		AudioClip audioClip = tableOfSounds[UnityEngine.Random.Range(0, tableOfSounds.Length)];
		return audioClip;
	}
}
