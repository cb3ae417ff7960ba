using UnityEngine;
using System.Collections.Generic;

// this script manage the transitions by the gameobject attached
public class LightManager : MonoBehaviour
{
	private List<GameObject>		_lights;
	private List<GameObject>		_fx;
	private List<GameObject>		_godRays;
	
	/// <summary>
	/// Duration in seconds passed to every child; fire effects scale their own delays from it.
	/// </summary>
	public float					_timerTransition = 1.0f;
	
	/// <summary>
	/// Collected in Awake so the lists exist before any other script calls ActivateTransition in
	/// its Start.
	/// </summary>
	void Awake ()
	{
		// list instantiates
		_lights = new List<GameObject>();
		_fx = new List<GameObject>();
		_godRays = new List<GameObject>();
		
		// for each children atteched, we store them depends on their transition script
		foreach (Transform child in transform)
		{
			// verification for DayNightLight script
			if (child.gameObject.GetComponent<DayNightLight>() != null)
			{
				_lights.Add(child.gameObject);
			}
			// verification for DayNightFX script
			if (child.gameObject.GetComponent<DayNightFX>() != null)
			{
				_fx.Add(child.gameObject);
			}
			// verification for DayNightGodRay script
			if (child.gameObject.GetComponent<DayNightGodRay>() != null)
			{
				_godRays.Add(child.gameObject);
			}
		}
	}
	
	// update
	void Update ()
	{

	}
	
	// activate transition
	public void ActivateTransition ()
	{
		// for each light
		foreach(GameObject go in _lights)
		{
			go.GetComponent<DayNightLight>().ActivateTransition(_timerTransition);
		}
		// for each fx
		foreach(GameObject go in _fx)
		{
			go.GetComponent<DayNightFX>().ActivateTransition(_timerTransition);
		}
		// for each god ray
		foreach(GameObject go in _godRays)
		{
			go.GetComponent<DayNightGodRay>().ActivateTransition(_timerTransition);
		}
	}
}
