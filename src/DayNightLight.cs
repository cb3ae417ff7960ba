/*
 * Fades a Light's intensity between zero and its starting value over a given time.
 * ActivateTransition picks the direction from isActivate, Update steps the intensity each frame,
 * and at the end the light is enabled or disabled and isActivate flips.
 */
using UnityEngine;

// this script manage the light transition
public class DayNightLight : MonoBehaviour
{
	private bool		isInTransition = false;
	
	public bool			isActivate = false;
	
	private float		_speedTransition;
	private float		_timeTransition;
	private	float		_timerTransition;
	
	public Light		_light;
	
	private float		_initialIntensity;
	private Color		_initialColorLight;

	// start func
	void Start ()
	{
		// verification variables
		if (_light == null)
		{
			_light = gameObject.GetComponent<Light>();
		}
		
		_initialIntensity = _light.intensity;
		_initialColorLight = _light.color;
		
		if (!isActivate)
		{
			// Starting off at zero lets a later fade-in climb back to the recorded intensity.
			_light.intensity = 0;
			_light.enabled = false;
		}
	}
	
	// update func
	void Update ()
	{
		if (isInTransition)
		{
			UpdateTransition ();
		}
	}
	
	// activate transiton
	public	void		ActivateTransition (float timer)
	{
		_timerTransition = timer;
		_timeTransition = _timerTransition;
		isInTransition = true;
		
		if (!isActivate && _light != null)
		{
			_light.enabled = true;
		}
		
		_speedTransition = isActivate ? -1 : 1;
	}
	
	// upate transition
	void UpdateTransition ()
	{
		if (_timerTransition > 0)
		{
			UpdateIntensity ();
			_timerTransition -= Time.deltaTime;
		}
		else
		{
			_light.enabled = isActivate ? false : true;
			
			isInTransition = false;
			isActivate = ! isActivate;
		}
	}
	
	// update intensity towards time transition
	void UpdateIntensity ()
	{
		// Adds _initialIntensity / _timeTransition per second in the chosen direction, e.g.
		// intensity 2 over 1 s moves by 2 each second.
		_light.intensity += _initialIntensity * _speedTransition / _timeTransition * Time.deltaTime;
	}
}
