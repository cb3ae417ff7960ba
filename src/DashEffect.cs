/*
 * Each frame, applies an effect to every enemy collider within radius according to the current
 * balance: at 0 a slow, at -1 a tag, at 1 damage plus a slow, started as the AffectedByDash
 * coroutine or sent as TakeDamage.
 */
using UnityEngine;

public class DashEffect : MonoBehaviour {

	public float radius;
	public LayerMask enemiesMask;
	public float damagesPerTick;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so damagesPerTick lands once per frame per collider; an enemy with two
		// colliders in range is hit twice.
		Collider[] cols = Physics.OverlapSphere(transform.position, radius, enemiesMask);
		foreach(Collider col in cols) {
			if(Balance.instance.balance == 0) {
				if(col.gameObject.GetComponent<EnemyDist>() != null) {
					// A new coroutine starts each frame the enemy stays in range.
					col.gameObject.GetComponent<EnemyDist>().StartCoroutine("AffectedByDash", "slow");
				}
				if(col.gameObject.GetComponent<Cac>() != null) {
					col.gameObject.GetComponent<Cac>().StartCoroutine("AffectedByDash", "slow");
				}
			}
			if(Balance.instance.balance == -1) {	
				if(col.gameObject.GetComponent<EnemyDist>() != null) {
					col.gameObject.GetComponent<EnemyDist>().StartCoroutine("AffectedByDash", "tag");
				}
				if(col.gameObject.GetComponent<Cac>() != null) {
					col.gameObject.GetComponent<Cac>().StartCoroutine("AffectedByDash", "tag");
				}
			}
			if(Balance.instance.balance == 1) {
				if(col.gameObject.GetComponent<Cac>() != null || col.gameObject.GetComponent<EnemyDist>() != null) {
					col.gameObject.SendMessage("TakeDamage",damagesPerTick);
				}
				if(col.gameObject.GetComponent<EnemyDist>() != null) {
					col.gameObject.GetComponent<EnemyDist>().StartCoroutine("AffectedByDash", "slow");
				}
				if(col.gameObject.GetComponent<Cac>() != null) {
					col.gameObject.GetComponent<Cac>().StartCoroutine("AffectedByDash", "slow");
				}
			}
		}
	}
}
