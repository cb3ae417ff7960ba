/*
 * Swaps the 2D ambience from cave to storm when a collider tagged "Player" enters. It then hands
 * over to the trigger assigned as oppositeTrigger, so the pair alternates as the player crosses
 * back and forth.
 */
using UnityEngine;

public class AUDIO_Trigger_Cave_to_Storm : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;

    public GameObject oppositeTrigger;  



    private Amb2d_Cave amb2d_Cave;

    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    void Start () 
    {
        amb2d_Cave = objectToStop.GetComponent<Amb2d_Cave> ();

        amb2d_ExteriorStorm = objectToPlay.GetComponent<Amb2d_ExteriorStorm> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_Cave.StopAmbCave();

            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            // The partner is enabled before this object is deactivated, and its Start does not
            // rerun, so the components it cached stay in use.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
