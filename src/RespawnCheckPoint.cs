/*
 * When the player enters, this object becomes lastRespawnPoint, the position RespawnDetector sends
 * the player back to.
 */
using UnityEngine;

public class RespawnCheckPoint : MonoBehaviour {

	void Start () {}
	void Update () {}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            ThirdPersonControllerCS.instance.lastRespawnPoint = this.gameObject;
        }
    }
}
