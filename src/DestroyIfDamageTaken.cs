/*
 * Destroys its own GameObject on the first frame in which the player's hp from lifeGauje differs
 * from the value captured at Start, whether hp went up or down.
 */
using UnityEngine;

public class DestroyIfDamageTaken : MonoBehaviour 
{
    public float playerHealtAtInstantiation;
    public float currentPlayerHealth;
	void Start () {
        playerHealtAtInstantiation = lifeGauje.instance.hp;
	}
	
	void Update () {
        currentPlayerHealth = lifeGauje.instance.hp;
        if (currentPlayerHealth != playerHealtAtInstantiation)
            Destroy(gameObject);
	}
}
