/*
 * Switches the ambience from storm to exterior-with-trees when the player enters. It then enables
 * oppositeTrigger and deactivates itself so only the return trigger can fire.
 */
using UnityEngine;

public class AUDIO_Trigger_FTUE02_to_Corridor02 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;

    public GameObject oppositeTrigger;  



    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;
    
    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    void Start () 
    {
        amb2d_ExteriorWithTrees = objectToPlay.GetComponent<Amb2d_ExteriorWithTrees> ();
        
        amb2d_ExteriorStorm = objectToStop.GetComponent<Amb2d_ExteriorStorm> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();

            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            // Start does not rerun when either trigger is re-enabled, so the components looked up
            // there are reused on every crossing.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
