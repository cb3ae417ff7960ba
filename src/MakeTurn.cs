/*
 * Spins its object 5 degrees about local negative Z every frame, so the spin speed depends on
 * frame rate.
 */
using UnityEngine;

public class MakeTurn : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.gameObject.transform.Rotate(-Vector3.forward * 5f);
	}
}
