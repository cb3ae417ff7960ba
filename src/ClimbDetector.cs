/*
 * Trigger volume that keeps Dash.instance.nextToClimbWall true while an object tagged Player is
 * inside it, and clears the flag when that object leaves.
 */
using UnityEngine;

public class ClimbDetector : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            Debug.Log("Coucou");
            Dash.instance.nextToClimbWall = true;
        }
    }
    /// <summary>
    /// Stay sets the flag again on every physics step, so it comes back true even if other code
    /// clears it while the player is still inside.
    /// </summary>
    void OnTriggerStay(Collider c)
    {
        if (c.gameObject.tag == "Player")
        { 
            Dash.instance.nextToClimbWall = true;
        }
    }
    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            Dash.instance.nextToClimbWall = false;
        }
    }
}
