using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

	public GameObject playerSoundManager;

	void Awake () {
		GameObject temp;

		// The sound manager is made a child so it follows the player.
		temp = Instantiate (playerSoundManager, transform.position,Quaternion.identity) as GameObject;

		temp.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
