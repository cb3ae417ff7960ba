using UnityEngine;

public class GravityDash : MonoBehaviour {


	
	public bool _noGravity;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	void OnTriggerEnter( Collider c ){
		
		
		if(c.gameObject.tag == "Player" ) {
			
			// The net effect is that Dash.noGravity takes this zone's _noGravity value when the
			// player enters.
			if(Dash.instance.noGravity && !_noGravity)
			{
				Dash.instance.noGravity = false;
			}
			else if(!Dash.instance.noGravity && _noGravity)
			{
				Dash.instance.noGravity = true;
			}
		}
		
	}
}
