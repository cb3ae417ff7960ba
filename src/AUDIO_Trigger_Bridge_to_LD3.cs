/*
 * Swaps ambience when the player enters this trigger: Start caches the tree ambience from
 * objectToPlay and the storm ambience from objectToStop, which OnTriggerEnter starts and stops.
 */
using UnityEngine;

public class AUDIO_Trigger_Bridge_to_LD3 : MonoBehaviour 
{
	public GameObject objectToStop;
	public GameObject objectToPlay;
	public GameObject oppositeTrigger;

	private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;
	private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

	void Start()
	{
		amb2d_ExteriorWithTrees 			= objectToPlay.GetComponent <Amb2d_ExteriorWithTrees>();
		amb2d_ExteriorStorm 				= objectToStop.GetComponent <Amb2d_ExteriorStorm>();
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "Player") 
		{
			amb2d_ExteriorWithTrees										.PlayAmbExteriorWithTrees();
			amb2d_ExteriorStorm 								 		.StopAmbExteriorStorm();

			// Enabling oppositeTrigger and disabling this object means this trigger cannot fire
			// again until re-enabled.
			oppositeTrigger .SetActive (true);
			gameObject 		.SetActive (false);
		}
	}
}
