/*
 * Switches the ambience from exterior-with-trees to corridor when the player enters, then enables
 * oppositeTrigger and deactivates itself.
 */
using UnityEngine;

public class AUDIO_Trigger_FTUE01_to_Corridor01 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject oppositeTrigger; 



    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    /// <summary>
    /// The roles are reversed from AUDIO_Trigger_Corridor01_to_FTUE01: objectToStop must carry
    /// Amb2d_ExteriorWithTrees and objectToPlay must carry Amb2d_ExteriorCorridor.
    /// </summary>
    void Start () 
    {
        amb2d_ExteriorWithTrees = objectToStop.GetComponent<Amb2d_ExteriorWithTrees> ();

        amb2d_ExteriorCorridor = objectToPlay.GetComponent<Amb2d_ExteriorCorridor> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorWithTrees.StopAmbExteriorWithTrees();

            amb2d_ExteriorCorridor.PlayAmbExteriorCorridor();

            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
