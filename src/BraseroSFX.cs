/*
 * Clones the assigned prefab at start and places it at this object's position as a child; from
 * then on the field holds the clone.
 */
using UnityEngine;

public class BraseroSFX : MonoBehaviour {

	public GameObject BraseroSfxGO;
	
	void Start () 
	{
		BraseroSfxGO = Instantiate(BraseroSfxGO) as GameObject;
		BraseroSfxGO.transform.parent = transform;
		BraseroSfxGO.transform.position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
