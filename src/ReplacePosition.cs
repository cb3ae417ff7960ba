using UnityEngine;

/// <summary>
/// Keeps a particle system pinned to spawnPosition every frame. It sends TakeDamage to anything its
/// particles hit, but only for Jour attacks. Nuit particles deal no damage here.
/// </summary>
public class ReplacePosition : MonoBehaviour {

	public Transform spawnPosition;
	private ParticleSystem PS;

	public AttackType attack;

	public enum AttackType { Jour, Nuit };

	// Use this for initialization
	void Start () {
		
		PS = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.position = spawnPosition.position;
	}

	void OnParticleCollision(GameObject other)
	{
		if(attack == AttackType.Jour) {
			other.SendMessage("TakeDamage", ShootManager.instance.damageLightPerTick);
		}
	}
}
