/*
 * Spawns playerSoundManager once in Awake at this position and parents it here so it follows this
 * object.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

	public GameObject playerSoundManager;

	void Awake () {
		GameObject spawnedSoundManager;

		spawnedSoundManager = Instantiate (playerSoundManager, transform.position,Quaternion.identity) as GameObject;

		spawnedSoundManager.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
