/*
 * After timeToWait seconds, raises the GUI texture's alpha by fadeSpeed per second and loads
 * sceneToLaunchAfter once alpha passes half.
 */
using UnityEngine;

public class Fadeout : MonoBehaviour
{
	public string sceneToLaunchAfter;

	public float fadeSpeed = 0.1f;

	public float timer;

	public float timeToWait = 0.5f;

	private void Start()
	{
	}

	private void Update()
	{
		this.timer += Time.deltaTime;
		if (this.timer >= this.timeToWait)
		{
			base.guiTexture.color += new Color(0f, 0f, 0f, this.fadeSpeed * Time.deltaTime);
			// Example: starting from an alpha of 0 with fadeSpeed 0.1, alpha reaches 0.5 about
			// five seconds after fading starts.
			if (base.guiTexture.color.a > 0.5)
			{
				Application.LoadLevel(this.sceneToLaunchAfter);
			}
		}
	}
}
