/*
 * Starts or stops this object's particle system each frame from canEmitParticles. When emission is
 * off, a one-shot object is destroyed once its last particle dies. Otherwise emission turns itself
 * back on after timerOff seconds, refilled from the value saved at Start.
 */
using UnityEngine;

public class PlayFXIfTrue : MonoBehaviour
{
	private ParticleSystem PS;
	public bool canEmitParticles;
	public bool oneShot;
	public float timerOff;

	private float t;

	// Use this for initialization
	void Start ()
	{
		PS = gameObject.GetComponent<ParticleSystem>();
		t = timerOff;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!canEmitParticles)
		{
			PS.Stop();
			if(!oneShot)
			{
				timerOff -= Time.deltaTime;
			
				if(timerOff < 0)
				{
					canEmitParticles = true;
					timerOff = t;
				}
			}
			else
				if(PS.particleCount == 0)
					Destroy(gameObject);
		}
		else
		{
			PS.Play();
		}
	}
}
