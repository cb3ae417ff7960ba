using UnityEngine;

public class SkyboxAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Speed is re-rolled every frame, between 0.1 and 0.5 degrees per second.
		transform.Rotate(Vector3.up * Time.deltaTime * Random.Range(0.1f, 0.5f ));
	}
}
