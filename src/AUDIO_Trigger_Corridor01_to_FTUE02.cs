/*
 * A "Player"-tagged entry switches the ambience from corridor to storm. The trigger then enables
 * its partner oppositeTrigger and deactivates its own GameObject, so the boundary alternates
 * between the two.
 */
using UnityEngine;

public class AUDIO_Trigger_Corridor01_to_FTUE02 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject oppositeTrigger;


    
    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;
    
    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    void Start () 
    {
        // Here objectToPlay must hold the storm component and objectToStop the corridor one, or
        // GetComponent leaves the field null.
        amb2d_ExteriorStorm = objectToPlay.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorCorridor = objectToStop.GetComponent<Amb2d_ExteriorCorridor> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            amb2d_ExteriorCorridor.StopAmbExteriorCorridor();

            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
