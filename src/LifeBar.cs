/*
 * Holds an enemy's health, shows blood when it changes and removes the enemy when it reaches zero.
 * TakeDamage scales damage for tagged enemies and alerts the enemy's AI. Update notices changes by
 * comparing with lastHealth, so blood and death are handled in one place.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour {

	public float health;
	public GameObject player;
    public GameObject fxDeath;

    private bool damageGiven;
	private Cac _scriptCac;
	private EnemyDist _scriptDist;
	[Tooltip("Multiplicateur si l'ennemi est taggué")]
	public float damageMultiplicator;
	private float lastHealth;
    private bool dmgFX;

    public float maxHealth = 100f;


	void Start ()
	{
		lastHealth = health;
		player = GameObject.FindGameObjectWithTag("Player");
        // An enemy is expected to carry either Cac or EnemyDist, and the death and damage code
        // branches on which one was found.
        if (GetComponent<Cac>() != null)
        {
            _scriptCac = GetComponent<Cac>();
        }
        else
        {
			_scriptDist = GetComponent<EnemyDist>();
        }
	}
	
	System.Collections.IEnumerator RefreshBlood()
	{
		yield return new WaitForSeconds(0.5f);
		dmgFX = false;
	}
	void Update () 
	{
		// Blood appears at most once every 0.5 seconds, because dmgFX stays set until RefreshBlood
		// clears it.
		if(lastHealth != health && !dmgFX){
			dmgFX = true;
			GameObject blood = BloodPooler.instance.GetPooledObject();
			blood.transform.rotation = Quaternion.identity;
			
			blood.SetActive(true);

			// The sixth character of the object's name picks where the blood appears, so the name
			// needs at least six characters.
			if(gameObject.name[5] == 'C'){
				blood.transform.position = transform.position;
			}else{
				blood.transform.position = transform.position + Vector3.up;
			}

			StartCoroutine("RefreshBlood");
		}

        if (health <= 0)
        {
            if (_scriptCac != null)
            {
                _scriptCac.slowFx.GetComponent<PKFxFX>().StopEffect();
            }
            else if (_scriptDist != null)
            {
                _scriptDist.slowFx.GetComponent<PKFxFX>().StopEffect();
            }
            // A kill extends Dash's t by the current dash duration and refills the light bomb
            // gauge.
            Dash.instance.t = Dash.instance.t + Dash.instance.currentDashDuration;
            if (ShootManager.instance.tempEnemy == gameObject)
            {
                lightBombManager.instance.StopStunMono();
            }
            LightBombGauge.instance.RefillAll();

            Instantiate(fxDeath, transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }

		// Saving health here means the next frame only reacts to new changes.
		lastHealth = health;
	}

    void TakeDamage(float damage)
    {
        if (_scriptCac != null)
        {
            if (_scriptCac.GetStatusTagged())
            {
                // A tagged enemy takes more damage: 10 with a multiplier of 2 removes 20.
                damage *= damageMultiplicator;
            }

            GetComponent<IACac>().OnTarget();
        }
        else if (_scriptDist != null)
        {
            if (_scriptDist.GetStatusTagged())
            {
                damage *= damageMultiplicator;
            }

			GetComponent<IADistance>().OnTarget();
        }
		
		health -= damage;
	}

}
