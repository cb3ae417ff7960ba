/*
 * Plays this object's sound only while the player is inside a trigger sphere sized to the source's
 * max distance. It pauses on exit, so the sound resumes where it left off.
 */
using UnityEngine;

[RequireComponent (typeof (SphereCollider))]
[RequireComponent (typeof (AudioSource))]

public class Loop_3dSound : MonoBehaviour {
	
	SphereCollider Sphere;
	
	void Awake ()
	{
		
		Sphere = gameObject.GetComponent<SphereCollider> ();
		Sphere.radius = gameObject.audio.maxDistance;
		Sphere.isTrigger = true;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
			gameObject.audio.Play ();
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player")
			gameObject.audio.Pause ();
	}
}
