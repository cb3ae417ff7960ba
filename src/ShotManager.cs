/*
 * Sizes a dark or light projectile from the current Balance value when it spawns, then resolves
 * its trigger hits. On an enemy it picks a damage multiplier from the shot's name, the last letter
 * of the enemy's name and the sign of the balance. It subtracts the result from the enemy's
 * LifeBar and spawns the hit feedback. Any collider not tagged Player ends the shot.
 */
using UnityEngine;

public class ShotManager : MonoBehaviour
{

	public  GameObject feedbackDegat;
	float damageValue;
	/// <summary>
	/// Each hit multiplies this value in place before subtracting it, so after a hit it holds the
	/// scaled damage, not the base.
	/// </summary>
	public float dammage;

    public float dammageBalanceCoef;


	public GameObject targetToGo;

	public LayerMask enemyMask;

	bool vectorChanged = false;

	// Use this for initialization
	void Start()
	{
       

        // Only a balance of exactly 1 or -1 changes the shot belonging to that side, which grows
        // by 0.5 on each axis, while the other shot is set to 0.15; any other balance gives 0.3.
        if (Balance.instance.balance.Equals(1))
        {
            if (this.name == "darkShot(Clone)")
            {
                transform.localScale += 0.5f*Vector3.one;
            }else
            {
                transform.localScale = 0.15f  * Vector3.one;
            }
            
        }
        else if (Balance.instance.balance.Equals(-1))
        {
            if (this.name == "lightShot(Clone)")
            {
                transform.localScale += 0.5f * Vector3.one;
            }   
            else
            {
                transform.localScale = 0.15f  * Vector3.one;
            }

        }
        else
        {
            transform.localScale = 0.3f  * Vector3.one;
        }
    }

	void OnTriggerEnter(Collider c)
	{
        if (c.gameObject.tag != "Player")
        {
            if (c.gameObject.tag == "Enemy")
            {
                // Every enemy hit sets the AI state to 1 first, even when the shot then deals no
                // damage, so each enemy needs an EnemyIA component.
                c.gameObject.GetComponent<EnemyIA>().state = 1;
               
                if(this.name == "darkShot(Clone)")
                {
                    // The enemy's kind is read from the last character of its name; a dark shot on
                    // a 't' enemy only hurts while balance is positive, and otherwise falls
                    // through to the removal at the end.
                    if(c.gameObject.name[c.gameObject.name.Length - 1] == 't')
                    {
                        if (Balance.instance.balance > 0)
                        {
                            // Example: dammage 10, coef 1, balance 1 gives 10 × 1.1 × 1 = 11.
                            dammage = dammage * ((1.1f * dammageBalanceCoef) * Balance.instance.balance);
							c.gameObject.GetComponent<LifeBar> ().health -= dammage;
			                Debug.Log("Damage dark : " + dammage);
			                Instantiate(feedbackDegat);
			                Destroy(gameObject);
                        }
                    }
            
					else if (c.gameObject.name[c.gameObject.name.Length -1] == 'l')
                    {
                        // An 'l' enemy takes damage on either side: 1.5 × coef × balance when
                        // positive, 1.2 × coef × -balance when negative, so balance -1 with coef 1
                        // turns 10 into 12; at balance 0 the base damage is dealt unchanged.
                        if (Balance.instance.balance > 0)
                        {
                            dammage = dammage * ( (1.5f * dammageBalanceCoef )* Balance.instance.balance);
                        }else if (Balance.instance.balance < 0)
                        {
                            dammage = dammage * ((1.2f * dammageBalanceCoef) * -Balance.instance.balance); // Bonus malus si contraire
                        }
                        c.gameObject.GetComponent<LifeBar>().health -= dammage;
			            Debug.Log("Damage dark : " + dammage);
			            Instantiate(feedbackDegat);
			            Destroy(gameObject);


                    }else
                    {
                        // Any other enemy name takes no damage but becomes berserk.
                        c.gameObject.GetComponent<EnemyIA>().isBerserk = true;
                        Destroy(gameObject);
                    }
                }else if (this.name == "lightShot(Clone)")
                {
                    // Mirror of the dark branch: an 'e' enemy is hurt by light shots only while
                    // balance is negative.
                    if (c.gameObject.name[c.gameObject.name.Length - 1] == 'e')
                    {
                        if (Balance.instance.balance < 0)
                        {
                            dammage = dammage * (1.1f * dammageBalanceCoef * -Balance.instance.balance);
							c.gameObject.GetComponent<LifeBar> ().health -= dammage;
			                Debug.Log("Damage light : " + dammage);
			                Instantiate(feedbackDegat);
			                Destroy(gameObject);
                        }
                    }
					else if (c.gameObject.name[c.gameObject.name.Length -1] == 'l')
                    {
                        if (Balance.instance.balance < 0)
                        {
                            // The minus sign times a negative balance keeps the factor positive:
                            // balance -1 with coef 1 gives 1.5.
                            dammage = dammage * (-1.5f * dammageBalanceCoef *  Balance.instance.balance);
                           
                        }else if (Balance.instance.balance > 0)
                        {
                            dammage = dammage * ((1.2f * dammageBalanceCoef) * Balance.instance.balance);
                        }
                        c.gameObject.GetComponent<LifeBar>().health -= dammage;
			            Debug.Log("Damage light : " + dammage);
			            Instantiate(feedbackDegat);
			            Destroy(gameObject);

                    }else
                    {
                        c.gameObject.GetComponent<EnemyIA>().isBerserk = true;
                        Destroy(gameObject);
                    }
                }
			}
			// Reached for every collider not tagged Player, walls included, so the shot stops
			// moving and is removed even when no damage branch ran.
			GetComponent<MoveThis> () .enabled = false ;
			Destroy (gameObject);
        }
	}
}
