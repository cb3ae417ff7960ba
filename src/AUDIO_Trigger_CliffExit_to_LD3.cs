/*
 * One-shot trigger for the player's entry. It moves the ambience from storm to
 * exterior-with-trees, starts the LD3 music and records the current area for the fight music.
 */
using UnityEngine;

public class AUDIO_Trigger_CliffExit_to_LD3 : MonoBehaviour {
  
    public GameObject objectToStop;
  
    public GameObject objectToPlay;
    
    public GameObject musicToPlay;  

    public GameObject parentedTrigger; 



    private Amb2d_ExteriorWithTrees amb2d_ExteriorWithTrees;

    private Amb2d_ExteriorStorm amb2d_ExteriorStorm;

    private MusicAmbientLD3 musicAmbientLD3;

    void Start () 
    {
        amb2d_ExteriorWithTrees = objectToPlay.GetComponent<Amb2d_ExteriorWithTrees> ();

        amb2d_ExteriorStorm = objectToStop.GetComponent<Amb2d_ExteriorStorm> ();

        musicAmbientLD3 = musicToPlay.GetComponent<MusicAmbientLD3> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            amb2d_ExteriorWithTrees.PlayAmbExteriorWithTrees();

            amb2d_ExteriorStorm.StopAmbExteriorStorm();

            musicAmbientLD3.PlayMusicLD3();
            // whereIam is a string on the FightMusicPlayer singleton; the bridge and cave-entry
            // music triggers set it to "bridge" and "cave".
            FightMusicPlayer.instance.whereIam = "LD3";

            // Both this trigger and parentedTrigger are switched off, so neither fires again
            // unless something re-enables them.
            parentedTrigger.SetActive (false);

            gameObject.SetActive (false);
        }
    }
}
