/*
 * Starts the exterior-with-trees ambience once, initialDelay seconds after this component starts.
 */
using UnityEngine;
using System.Collections;

public class AUDIO_Trigger_Start : MonoBehaviour {

    public  float       initialDelay;
  
    public GameObject objectToTrigger;
  
     
    
    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    void Start () 
    {
        // The coroutine yields before touching amb2d_ExteriorWithTrees, so the lookup on the next
        // line finishes first even when initialDelay is 0.
        StartCoroutine("StartWithDelay");

        amb2d_ExteriorWithTrees = objectToTrigger.GetComponent<Amb2d_ExteriorWithTrees> ();
    }

    private IEnumerator StartWithDelay()
    {
        yield return new WaitForSeconds(initialDelay);

        amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();
    }
}
