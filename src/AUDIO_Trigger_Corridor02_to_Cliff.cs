/*
 * One-shot trigger: when the player enters, the ambience moves from exterior-with-trees to storm
 * and the FTUE02 ambient music stops.
 */
using UnityEngine;

public class AUDIO_Trigger_Corridor02_to_Cliff : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject musicToStop; 



    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    private MusicAmbientFTUE02 musicAmbientFtue02;

    void Start () 
    {
        amb2d_ExteriorStorm = objectToPlay.GetComponent<Amb2d_ExteriorStorm> ();

        amb2d_ExteriorWithTrees = objectToStop.GetComponent<Amb2d_ExteriorWithTrees> ();

        musicAmbientFtue02 = musicToStop.GetComponent<MusicAmbientFTUE02> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorStorm.PlayAmbExteriorStorm();

            amb2d_ExteriorWithTrees.StopAmbExteriorWithTrees();

            musicAmbientFtue02.StopMusicFtue02();

            // No partner is enabled here, so once this object is deactivated the switch cannot
            // repeat unless other code turns it back on.
            gameObject.SetActive (false);
        }
    }
}
