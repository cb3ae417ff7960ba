/*
 * One-shot trigger that starts the cave music and sets FightMusicPlayer.instance.whereIam to
 * "cave" when a "Player"-tagged collider enters.
 */
using UnityEngine;

public class MUSIC_Trigger_CaveEntry : MonoBehaviour {

    public GameObject musicToPlay;



    private MusicAmbientCave musicAmbientCave;

    void Start () 
    {
        musicAmbientCave = musicToPlay.GetComponent<MusicAmbientCave> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            musicAmbientCave.PlayMusicCave();
            FightMusicPlayer.instance.whereIam = "cave";

            gameObject.SetActive (false);
        }
    }
}
