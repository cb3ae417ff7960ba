/*
 * Runs the final fight. When the player enters this trigger, the next Update starts the fight, and
 * the current wave's timer counts down. When that timer expires, waveNumber advances and one enemy
 * plus a spawn effect appear at each of the first waveNumber spawners. Each enemy is either
 * enemyCacPref or enemyDistPref, with equal odds.
 */
using UnityEngine;

public class EndManager : MonoBehaviour
{
	public bool playerStartEnd;
	public bool fightHasStart;
	
	public GameObject enemyCacPref;
	public GameObject enemyDistPref;
	
	public int waveNumber = 0;
	public int waves = 5;
	public float[] timers;
	
	public Transform[] spawners;
	
	public GameObject fxSpawn;
	
	//LANCEMENT DE LA BALANCE
	public float timerBalance;
	public float timerBalanceRangeMin = 4f;
	public float timerBalanceRangeMax = 8f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// After the last timer drops below zero, only this branch runs.
		if(timers[timers.Length - 1] < 0f)
		{
			Debug.Log("FIN");
		}
		else if(fightHasStart)
		{	
			if(timerBalance < 0f)
			{
			}
			else
			{
				timerBalance -= Time.deltaTime;
			}
		
			timers[waveNumber] -= Time.deltaTime;
			// With waves = 5, waveNumber stops at 4, so spawning happens four times with 1, 2, 3
			// and then 4 enemies. Spawners needs at least four entries.
			if(timers[waveNumber] < 0f && waveNumber < waves - 1)
			{
				waveNumber ++;
				for (int i = 0 ; i < waveNumber ; i ++)
				{
					// With int arguments, Random.Range excludes 4, so rand is 0 to 3. Values 2 and
					// 3 pick enemyCacPref, which makes it half the spawns.
					int rand = Random.Range(0 , 4);
	
					if(rand >= 2)
					{
						Instantiate(enemyCacPref , spawners[i].position , spawners[i].transform.rotation);
						Instantiate(fxSpawn , spawners[i].position , spawners[i].transform.rotation);
					}
					else
					{
						Instantiate(enemyDistPref , spawners[i].position , spawners[i].transform.rotation);
						Instantiate(fxSpawn , spawners[i].position , spawners[i].transform.rotation);
					}
				}
			}
		}
		else
		{
			if(playerStartEnd)
			{
				fightHasStart = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.collider.gameObject.tag == "Player")
		{
			playerStartEnd = true;
		}
	}
}
