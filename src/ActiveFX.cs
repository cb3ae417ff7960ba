using UnityEngine;

public class ActiveFX : MonoBehaviour {

	public Material _matLight;
	
	// Use this for initialization
	void Start () {
		// The value goes on the assigned material, so every renderer sharing it shows it.
		_matLight.EnableKeyword("_EmissivePower");
		_matLight.SetFloat("_EmissivePower" , 2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
