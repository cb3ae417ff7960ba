/*
 * One-shot trigger that stops the LD3 ambient music when a "Player"-tagged collider enters, then
 * deactivates its own GameObject.
 */
using UnityEngine;

public class MUSIC_Trigger_StopLD3Music : MonoBehaviour {

    public GameObject musicToStop;



    private MusicAmbientLD3 musicAmbientLD3;

    void Start () 
    {
        musicAmbientLD3 = musicToStop.GetComponent<MusicAmbientLD3> ();
    }

    void OnTriggerEnter (Collider other) 
    {
        if(other.tag == "Player")
        {
            musicAmbientLD3.StopMusicLD3();

            gameObject.SetActive (false);
        }
    }
}
