/*
 * Plays corridor ambience while the player is inside this structure's volume and
 * exterior-with-trees ambience once they leave.
 */
using UnityEngine;

public class AUDIO_Trigger_LD3_RectangleStructure : MonoBehaviour {

    public GameObject playOnEnter;

    public GameObject playOnExit;



    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    void Start () 
    {
        amb2d_ExteriorCorridor = playOnEnter.GetComponent<Amb2d_ExteriorCorridor> ();

        amb2d_ExteriorWithTrees = playOnExit.GetComponent<Amb2d_ExteriorWithTrees> ();
    }

    /// <summary>
    /// Nothing here deactivates the object, so the enter and exit pair can repeat indefinitely. The
    /// exit handler calls the same two components with play and stop reversed.
    /// </summary>
    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorCorridor.PlayAmbExteriorCorridor();

            amb2d_ExteriorWithTrees.StopAmbExteriorWithTrees();
        }
    }

    void OnTriggerExit (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorCorridor.StopAmbExteriorCorridor();

            amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();
        }
    }
}
