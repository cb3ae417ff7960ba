/*
 * One-shot trigger for the player's entry. It stops the LD3 music through MusicAmbientLD3.instance
 * rather than an inspector field, starts the bridge music and sets
 * FightMusicPlayer.instance.whereIam to "bridge".
 */
using UnityEngine;

public class MUSIC_Trigger_Bridge : MonoBehaviour {

    public GameObject musicToPlay;



    private MusicAmbientBridge musicAmbientBridge;

    void Start () 
    {
        musicAmbientBridge = musicToPlay.GetComponent<MusicAmbientBridge> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            MusicAmbientLD3.instance.StopMusicLD3();

            musicAmbientBridge.PlayMusicBridge();
            FightMusicPlayer.instance.whereIam = "bridge";

            gameObject.SetActive (false);
        }
    }
}
