/*
 * Switches the ambience from storm to cave when a "Player"-tagged collider enters. It then enables
 * oppositeTrigger and deactivates itself so only the return trigger is live.
 */
using UnityEngine;

public class AUDIO_Trigger_Storm_to_Cave : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;

    public GameObject oppositeTrigger;  



    private Amb2d_Cave amb2d_Cave;

    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    void Start () 
    {
        amb2d_Cave = objectToPlay.GetComponent<Amb2d_Cave> ();

        amb2d_ExteriorStorm = objectToStop.GetComponent<Amb2d_ExteriorStorm> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_Cave.PlayAmbCave();

            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            // Start does not rerun on re-enable, so the partner keeps its cached components across
            // crossings.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
