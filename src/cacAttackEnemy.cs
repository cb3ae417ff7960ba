/*
 * Damages the player when this trigger touches something tagged Player, then turns off its own
 * collider so a swing lands only once.
 */
using UnityEngine;

public class cacAttackEnemy : MonoBehaviour {
	

	public float dammage = 10;

	public bool isDarkShot = true;

	void Start () {
	
	}
	
	void Update () {

	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Player"){
			lifeGauje.instance.TakeDammage (dammage, isDarkShot, false, transform.parent.gameObject);
			
			collider.enabled = false;
		}
	}
}
