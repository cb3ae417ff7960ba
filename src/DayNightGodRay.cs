/*
 * Fades every child of this object in or out as a god ray by changing the alpha of its material's
 * _TintColor. Start records each child's renderer and starting tint. ActivateTransition starts a
 * timed fade in the direction opposite to isActivate, Update steps it each frame, and when the
 * timer runs out the children's active state is set and isActivate flips.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GodRay
{
	public GameObject		go;
	public Renderer			renderer;
	public Color			initialColor;
}

// this script manage the god ray transition
public class DayNightGodRay : MonoBehaviour
{
	private List<GodRay>	_godRays;

	private bool			isInTransition = false;
	
	public bool				isActivate = false;
	
	private float			_speedTransition;
	private float			_timeTransition;
	private	float			_timerTransition;

	// start
	void Start ()
	{
		_godRays = new List<GodRay>();
		
		foreach (Transform child in transform)
		{
			GodRay			godRay = new GodRay();
			
			godRay.go = child.gameObject;
			godRay.renderer = child.gameObject.renderer;
			// Kept so a fade can rebuild the colour with its original RGB and climb back to its
			// starting alpha.
			godRay.initialColor = godRay.renderer.material.GetColor("_TintColor");
			
			if (!isActivate)
			{
				godRay.renderer.material.SetColor("_TintColor", new Color(godRay.initialColor.r, godRay.initialColor.g, godRay.initialColor.b, 0));
				godRay.go.SetActive(false);
			}
			_godRays.Add(godRay);
		}
	}
	
	// update
	void Update ()
	{
		if (isInTransition)
		{
			UpdateTransition ();
		}
	}

	// activate transition
	public	void		ActivateTransition (float timer)
	{
		_timerTransition = timer;
		_timeTransition = _timerTransition;
		isInTransition = true;
		
		if (!isActivate)
		{
			foreach (GodRay godRay in _godRays)
			{
				godRay.go.SetActive (true);
			}
		}
		
		// +1 fades in while currently off, -1 fades out while on.
		_speedTransition = isActivate ? -1 : 1;
	}
	
	void UpdateTransition ()
	{
		if (_timerTransition > 0)
		{
			UpdateIntensity ();
			_timerTransition -= Time.deltaTime;
		}
		else
		{
			foreach (GodRay godRay in _godRays)
			{
				// isActivate still holds the state from before the flip, so a fade-out ends with
				// the children hidden.
				godRay.go.SetActive(isActivate ? false : true);
			}
			
			isInTransition = false;
			isActivate = ! isActivate;
		}
	}
	
	void UpdateIntensity ()
	{
		foreach (GodRay godRay in _godRays)
		{
			// Each frame adds initialColor.a / _timeTransition * deltaTime in the chosen
			// direction, e.g. alpha 0.8 over 2 s moves 0.4 per second.
			float			alpha = godRay.renderer.material.GetColor("_TintColor").a + godRay.initialColor.a * _speedTransition / _timeTransition * Time.deltaTime;

			godRay.renderer.material.SetColor("_TintColor", new Color(godRay.initialColor.r, godRay.initialColor.g, godRay.initialColor.b, alpha));
		}
	}
}
