/*
 * Plays storm ambience while the player stands inside this volume and returns to
 * exterior-with-trees ambience on leaving.
 */
using UnityEngine;

public class AUDIO_Trigger_LD3_CliffPlatform : MonoBehaviour {

    public GameObject playOnEnter;

    public GameObject playOnExit;



    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    void Start () 
    {
        amb2d_ExteriorStorm = playOnEnter.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorWithTrees = playOnExit.GetComponent<Amb2d_ExteriorWithTrees> ();
    }

    /// <summary>
    /// The trigger stays active, so each enter and exit fires again on every visit. Each exit
    /// undoes the matching enter by stopping storm and restarting trees.
    /// </summary>
    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            amb2d_ExteriorWithTrees.StopAmbExteriorWithTrees();
        }
    }

    void OnTriggerExit (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();
        }
    }
}
