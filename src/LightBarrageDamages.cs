/*
 * Damages the player on trigger entry unless hidden; Hide turns off the parent's "FX wall" child
 * and collider for durationHide seconds, then turns them back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightBarrageDamages : MonoBehaviour
{
    public float damagesToPlayer;
    public float durationHide;
    bool hided = false;
	// Use this for initialization
	void Start ()
    {	
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player" && !hided)
        {
            // Sends damagesToPlayer, with fixed flags, to the life gauge singleton.
            lifeGauje.instance.TakeDammage(damagesToPlayer, false, true, null);
        }
    }

    IEnumerator Hide()
    {
        transform.parent.FindChild("FX wall").gameObject.SetActive(false);
        transform.parent.collider.enabled= false;
      
        // Set while hidden so that trigger entries deal no damage.
        hided = true;
        yield return new WaitForSeconds(durationHide);
        transform.parent.FindChild("FX wall").gameObject.SetActive(true);
        transform.parent.collider.enabled = true;
        hided = false;

    }
  
}
