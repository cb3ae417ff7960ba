/*
 * On each physics step an Enemy-tagged collider stays inside, its LifeBar health loses
 * ShootManager's damageLightPerTick.
 */
using UnityEngine;

public class AttackLightDamages : MonoBehaviour
{
	void Start () {
		
	}
	
	void OnTriggerStay(Collider c)
	{
		if(c.gameObject.tag == "Enemy")
		{
			Debug.Log("light damage");
			c.gameObject.GetComponent<LifeBar>().health -= ShootManager.instance.damageLightPerTick;
		}
	}
}
