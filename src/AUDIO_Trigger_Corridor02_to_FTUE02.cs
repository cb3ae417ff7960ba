/*
 * Switches the ambience from exterior-with-trees to storm on the player's entry. It then enables
 * oppositeTrigger and deactivates itself, so the two triggers take turns.
 */
using UnityEngine;

public class AUDIO_Trigger_Corridor02_to_FTUE02 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;

    public GameObject oppositeTrigger;  



    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    void Start () 
    {
        amb2d_ExteriorStorm = objectToPlay.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorWithTrees = objectToStop.GetComponent<Amb2d_ExteriorWithTrees> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            amb2d_ExteriorWithTrees.StopAmbExteriorWithTrees();

            // Start is not run again when the partner is re-enabled, so the components it cached
            // remain the ones called.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
