/*
 * Removes its object after delay seconds. Non-pooled objects are destroyed once, from Start.
 * Pooled ones are deactivated delay seconds after each enable, so reuse restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterDelay : MonoBehaviour
{

public float delay;
public bool pooledObject;    

	// Use this for initialization
	void Awake ()
	{
	
		
	}
	
	void Start ()
	{
		if(!pooledObject)
			Destroy(gameObject, delay);
		
	}
	
	void OnEnable()
	{
		if(pooledObject)
			StartCoroutine("Disable", delay);
	}
	
	private IEnumerator Disable(float t)
	{
		yield return new WaitForSeconds(t);
		gameObject.SetActive(false);
	}
}
