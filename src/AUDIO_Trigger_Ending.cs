/*
 * Plays storm ambience while the player is inside this volume and corridor ambience once the
 * player leaves it.
 */
using UnityEngine;

public class AUDIO_Trigger_Ending : MonoBehaviour {
  
    public GameObject playOnEnter;

    public GameObject playOnExit;



    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    private Amb2d_ExteriorCorridor amb2d_ExteriorCorridor;

    void Start () 
    {
        amb2d_ExteriorStorm = playOnEnter.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorCorridor = playOnExit.GetComponent<Amb2d_ExteriorCorridor> ();
    }

    /// <summary>
    /// This trigger never deactivates itself, so enter and exit can fire any number of times. Each
    /// exit reverses exactly what the matching enter did.
    /// </summary>
    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            amb2d_ExteriorCorridor.StopAmbExteriorCorridor();
        }
    }

    void OnTriggerExit (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            amb2d_ExteriorCorridor.PlayAmbExteriorCorridor();
        }
    }
}
