/*
 * Kill zone: when the player enters, it is moved to lastRespawnPoint, the camera fade coroutine
 * starts, and FallDamage and refillDash are passed to RespawnPlayer.
 */
using UnityEngine;

public class RespawnDetector : MonoBehaviour {

    GameObject player;
    bool decreaseTimerFade;
    public float timerFade;
    float t;

    public float FallDamage;
    public bool refillDash;

	void Start () {
        t = timerFade;
        player = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () {}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            Debug.Log("Respawn");
            // lastRespawnPoint must already be set by a RespawnCheckPoint for this move to work.
            c.gameObject.transform.position = ThirdPersonControllerCS.instance.lastRespawnPoint.transform.position;
            PFA_CamControl3.instance.StartCoroutine("CameraFade2");
            PFA_CamControl3.instance.RespawnPlayer(FallDamage, refillDash);
        }
    }
   
}
