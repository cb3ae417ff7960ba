using UnityEngine;

/// <summary>
/// Loops the default clip from its first play.
/// </summary>
public class PlayLoopAnimation : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Wrap mode is set before Play so the clip repeats from the first run.
        animation.wrapMode = WrapMode.Loop;
        animation.Play();

    }
	
	// Update is called once per frame
	void Update () 
    {
	}
}
