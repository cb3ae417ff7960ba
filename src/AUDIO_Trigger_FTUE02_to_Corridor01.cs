/*
 * Switches the 2D ambience from storm to corridor when a "Player"-tagged collider enters. It then
 * passes control to oppositeTrigger and deactivates itself.
 */
using UnityEngine;

public class AUDIO_Trigger_FTUE02_to_Corridor01 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject oppositeTrigger;


    
    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;
    
    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    void Start () 
    {
        amb2d_ExteriorStorm = objectToStop.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorCorridor = objectToPlay.GetComponent<Amb2d_ExteriorCorridor> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            amb2d_ExteriorCorridor.PlayAmbExteriorCorridor();

            // Enabling the partner and disabling this object makes the pair alternate, and the
            // cached components survive because Start runs only once per component.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
