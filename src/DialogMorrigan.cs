/*
 * Plays dialogue lines by array index as overlapping one-shots on this object's AudioSource,
 * reached through the static instance set in Awake.
 */
using UnityEngine;

public class DialogMorrigan : MonoBehaviour 
{

	public static DialogMorrigan instance;

	public AudioClip[] dials;

	AudioSource _audioSource;
	
	void Awake () 
	{
		instance = this;
		_audioSource = GetComponent<AudioSource>();
	}

	public void PlayDialMorrigan (int index)
	{
		_audioSource.PlayOneShot(dials[index]);
	}
}
