/*
 * One-shot trigger that stops the cave music when the player enters. It leaves
 * FightMusicPlayer.instance.whereIam unchanged.
 */
using UnityEngine;

public class MUSIC_Trigger_CaveExit : MonoBehaviour {

    public GameObject musicToStop;



    private MusicAmbientCave musicAmbientCave;

    void Start () 
    {
        musicAmbientCave = musicToStop.GetComponent<MusicAmbientCave> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            musicAmbientCave.StopMusicCave();

            gameObject.SetActive (false);
        }
    }
}
