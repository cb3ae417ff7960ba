/*
 * Hides the cursor and toggles the renderer's movie texture at start: pauses it if it is already
 * playing, otherwise plays it.
 */
using UnityEngine;

public class LaunchVideo : MonoBehaviour
{
	private void Start()
	{
		Renderer videoRenderer = base.GetComponent<Renderer>();
		MovieTexture movieTexture = (MovieTexture)videoRenderer.material.mainTexture;
		Screen.showCursor = false;
		if (movieTexture.isPlaying)
		{
			movieTexture.Pause();
		}
		else
		{
			movieTexture.Play();
		}
	}

	private void Update()
	{
	}
}
