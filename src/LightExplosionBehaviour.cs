/*
 * Spawns the bomb sound prefab once, then each frame stuns every enemy within AoE and, at balance
 * -1, hides light barrages in the same radius.
 */
using UnityEngine;

public class LightExplosionBehaviour : MonoBehaviour {

	public float AoE;
	public LayerMask EnemiesLayer;
	public LayerMask LightBarrageLayer;

	private Collider[] cols;

	public GameObject _SFXLightBomb;
	// Use this for initialization
	void Start () {
		Instantiate (_SFXLightBomb,transform.position,transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
		cols = Physics.OverlapSphere(transform.position, AoE, EnemiesLayer);
		foreach (Collider col in cols) {
			// Cac is checked first, so an object with both components gets only the Cac stun.
			if(col.gameObject.GetComponent<Cac>() != null) {
				col.gameObject.GetComponent<Cac>().SetStunValue(true);
			}
			else if(col.gameObject.GetComponent<EnemyDist>() != null) {
				col.gameObject.GetComponent<EnemyDist>().SetStunValue(true);
			}
		}
		// Each barrage needs a CollisionBox child holding LightBarrageDamages.
		Collider[] barrageCols = Physics.OverlapSphere(transform.position, AoE, LightBarrageLayer);
		foreach (Collider col in barrageCols) {
			if(Balance.instance.balance == -1)
				col.gameObject.transform.FindChild("CollisionBox").GetComponent<LightBarrageDamages>().StartCoroutine("Hide");
		}
	}
}
