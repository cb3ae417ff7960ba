/*
 * Crossfades two sky spheres between day and night by lerping their material alpha. Start
 * publishes instance, caches each sphere's colour at full and zero alpha, and begins in day with
 * the night sphere transparent. SetAmbiance takes the current sky, starts the blend toward the
 * other one, and records the new state in sky.
 */
using UnityEngine;
using System.Collections;

public class GameAmbiance : MonoBehaviour
{
	public static GameAmbiance instance;

	public enum skyStates {Day, Night};

	[Header("Skyboxes")]
	public Material dayNight;
	public GameObject daySphere;
	public GameObject nightSphere;
	[Header(" ")]
	public float transitionDuration;
	public skyStates sky;

	private Color dayColor;
	private Color dayColorA;
	private Color nightColor;
	private Color nightColorA;

	void Start ()
	{
		instance = this;
		
		dayColor = daySphere.renderer.material.color;
		dayColorA = new Color(dayColor.r, dayColor.g, dayColor.b, 0);
		
		nightColor = nightSphere.renderer.material.color;
		nightColorA = new Color(nightColor.r, nightColor.g, nightColor.b, 0);

		nightSphere.renderer.material.color = nightColorA;
		daySphere.renderer.material.color = dayColor;
	}
	
	void Update ()
	{
		
	}

	/// <summary>
	/// Pass the sky being left: Day starts the night blend with blendInverse false, and Night
	/// starts the day blend.
	/// </summary>
	public void SetAmbiance(skyStates currentSky)
	{
		if(currentSky == skyStates.Day)
		{
			StartCoroutine("ChangeAmbiance" , false);
			sky = skyStates.Night;
		}
		else if(currentSky == skyStates.Night)
		{
			StartCoroutine("ChangeAmbiance" , true);
			sky = skyStates.Day;
		}
	}

	IEnumerator ChangeAmbiance(bool blendInverse)
	{
		// A transitionDuration of 2 gives a rate of 0.5, so t reaches 1 after about 2 s. Because
		// each step lerps from the current colour, the fade is front-loaded rather than linear.
		float rate = 1.0f/transitionDuration;
		
		if(blendInverse == true)
		{
			float t = 0.0f;
			while (t < 1.0f) 
			{
				t += Time.deltaTime * rate;
                
				daySphere.renderer.material.color =  Color.Lerp(daySphere.renderer.material.color , dayColor , t);
				nightSphere.renderer.material.color =  Color.Lerp(nightSphere.renderer.material.color , nightColorA , t);
				yield return null;
			}
		}
		else
		{
			float t = 0.0f;
			while (t < 1.0f) 
			{
				t += Time.deltaTime * rate;
                
				daySphere.renderer.material.color =  Color.Lerp(daySphere.renderer.material.color , dayColorA , t);
				nightSphere.renderer.material.color =  Color.Lerp(nightSphere.renderer.material.color , nightColor , t);
				yield return null;
			}
		}
	}
}
