using UnityEngine;

public class Monostun : MonoBehaviour {

	public GameObject _SFXLightBomb;
	// Use this for initialization
	void Start () {
		// Spawns its sound object once at its own position.
		Instantiate (_SFXLightBomb,transform.position,transform.rotation);
	}
}
