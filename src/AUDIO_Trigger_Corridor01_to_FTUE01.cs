/*
 * Switches the 2D ambience from corridor to exterior-with-trees when a "Player"-tagged collider
 * enters. It then enables oppositeTrigger and deactivates itself, so only the return trigger is
 * live.
 */
using UnityEngine;

public class AUDIO_Trigger_Corridor01_to_FTUE01 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;

    public GameObject oppositeTrigger;  



    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    void Start () 
    {
        amb2d_ExteriorWithTrees = objectToPlay.GetComponent<Amb2d_ExteriorWithTrees> ();

        amb2d_ExteriorCorridor = objectToStop.GetComponent<Amb2d_ExteriorCorridor> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();

            amb2d_ExteriorCorridor.StopAmbExteriorCorridor();

            // Re-enabling a GameObject does not rerun Start, so the components cached there stay
            // valid across repeated toggles.
            oppositeTrigger.SetActive (true);
        
            gameObject.SetActive (false);
        }
    }
}
