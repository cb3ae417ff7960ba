/*
 * Switches the ambience from corridor to storm on the player's entry. It then enables
 * oppositeTrigger and deactivates itself so the pair alternates.
 */
using UnityEngine;

public class AUDIO_Trigger_LD4_to_Bridge : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject oppositeTrigger;
   


    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    void Start () 
    {
        // objectToStop must carry Amb2d_ExteriorCorridor and objectToPlay must carry
        // Amb2d_ExteriorStorm, or the lookup leaves the field null.
        amb2d_ExteriorCorridor = objectToStop.GetComponent<Amb2d_ExteriorCorridor> ();

        amb2d_ExteriorStorm = objectToPlay.GetComponent<Amb2d_ExteriorStorm> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorCorridor.StopAmbExteriorCorridor();

            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
