/*
 * One-shot trigger: when the player enters, each enemy's NavMeshAgent is sent to the point with
 * the same index, and then this object destroys itself.
 */
using UnityEngine;

public class EnemyDestinationSetter : MonoBehaviour {

    public GameObject[] enemies;
    public Transform[] pointsToGo;

    void Start () {
	}
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].GetComponent<NavMeshAgent>().destination = pointsToGo[i].position;
            }
            Destroy(gameObject);
        }
    }
}
