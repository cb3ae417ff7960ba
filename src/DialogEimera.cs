/*
 * Plays dialogue clips by index through one AudioSource. The static instance points to whichever
 * copy ran Awake last.
 */
using UnityEngine;

public class DialogEimera : MonoBehaviour 
{

	public static DialogEimera instance;

	public AudioClip[] dials;

	AudioSource _audioSource;

	void Awake () 
	{
		instance = this;
		_audioSource = GetComponent<AudioSource>();
	}

	public void PlayDialEimera (int index)
	{
		_audioSource.PlayOneShot(dials[index]);
	}

}
