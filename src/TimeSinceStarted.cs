using UnityEngine;

/// <summary>
/// Counts seconds since this component was added; GUIRadar uses it as a display timer.
/// </summary>
public class TimeSinceStarted : MonoBehaviour
{
    public float timeSinceInstantiation;
	
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    timeSinceInstantiation += Time.deltaTime;
	}
}
