using UnityEngine;

/// <summary>
/// Switches a fire effect and its sound once per day/night transition; isActivate is the current
/// state and flips after each switch.
/// </summary>
public class DayNightFX : MonoBehaviour
{
	// private booleans
	private bool					_isInTransition = false;
	
	// public booleans
	public bool						isActivate;
	
	// public float
	public float					_porcActivation;
	public float					_porcStop = 100.0f;
	
	private float					_timerActivationFX;
	private float					_timerStopFX;
	
	// public PKFxFX
	public PKFxFX					_fx;
	
	public GameObject				BraseroSfxGO;
	
	private SfxFire					_scriptBrasero;
	
	// start func
	void Start ()
	{
		// verification variables
		if (_fx == null)
		{
			_fx = GetComponent<PKFxFX> ();
		}
		// instantiate sfx
		InstantiateBraseroSfx ();
	}
	
	void InstantiateBraseroSfx ()
	{
		// Replaces the prefab reference with the spawned copy, so this must run only once per
		// component.
		BraseroSfxGO = Instantiate (BraseroSfxGO) as GameObject;
		BraseroSfxGO.transform.parent = transform;
		BraseroSfxGO.transform.position = transform.position;
		
		_scriptBrasero = BraseroSfxGO.GetComponent <SfxFire> ();
	}
	
	// update func
	void Update ()
	{
		if (_isInTransition)
		{
			UpdateTransition ();
		}
	}
	
	// activate transition from day or night
	public void ActivateTransition (float timer)
	{
		_isInTransition = true;
		// Percentages of the transition time, e.g. timer 2 with _porcActivation 25 waits 0.5
		// seconds before starting the effect.
		_timerActivationFX = timer * _porcActivation / 100;
		// With the default _porcStop of 100 the effect stops only at the end of the transition,
		// e.g. 2 seconds for a timer of 2.
		_timerStopFX = timer * _porcStop / 100;
	}
	
	// update transition 
	void UpdateTransition ()
	{
		// verification timers
		if (isActivate && _timerStopFX > 0)
		{
			_timerStopFX -= Time.deltaTime;
			return;
		}
		if (!isActivate && _timerActivationFX > 0)
		{
			_timerActivationFX -= Time.deltaTime;
			return;
		}
		// fx start or stop
		if (isActivate)
		{
			// Switching off also silences the fire sound, even if the player is still inside the
			// trigger.
			_fx.StopEffect ();
			_scriptBrasero.StopSfx ();
		}
		else
		{
			_fx.StartEffect ();
			_scriptBrasero.TurnOnSfx ();
		}
		
		_isInTransition = false;
		// Flipped after the switch, so the next ActivateTransition waits on the other timer.
		isActivate = ! isActivate;
	}
	
	// start sfx if player enter in the collider attached of the game object
	void OnTriggerEnter (Collider other)
	{
   		// Fire sound plays only while the effect is on; entering during night does nothing.
   		if (isActivate && other.gameObject.tag == "Player")
		{
			_scriptBrasero.PlaySfx ();
		}
	}
	
	// stop sfx if player leaves the collider attached of the game object
	void OnTriggerExit (Collider other)
	{
   		if (isActivate && other.gameObject.tag == "Player")
		{
			_scriptBrasero.StopSfx ();
		}
	}
}
