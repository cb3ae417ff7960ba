using UnityEngine;

/// <summary>
/// Handles an enemy projectile. On creation it spawns a sound child, hits the player's life gauge
/// on contact, and plays an impact sound before removal.
/// </summary>
public class enemyBulletScript : MonoBehaviour {

	public float dammage = 10.0f;
	private GameObject gauje;
	public bool isDarkShot = true;
	public GameObject shooter;
	public float gaujeImpact = 10.0f;
	public GameObject SfxShot;
	private SfxShootEnemyDistance _scriptSFX;
	
	private void Awake()
	{
		GameObject sfxObject = Instantiate(SfxShot, transform.position, Quaternion.identity) as GameObject;
		// Parenting the sound object makes it follow the bullet and be destroyed with it.
		sfxObject.transform.parent = transform;
		_scriptSFX = sfxObject.GetComponent<SfxShootEnemyDistance>();
	}
	// Use this for initialization
	void Start () {
		// The bullet removes itself after 4 s even if it never hits anything.
		Destroy( gameObject, 4.0f);
		gauje = GameObject.FindGameObjectWithTag( "gauje");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter( Collider col ){
		if( col.gameObject.tag == "Player" ){
			lifeGauje.instance.TakeDammage( dammage, isDarkShot, false, shooter );
			if( isDarkShot ){
				_scriptSFX.SfxShootImpact();
				// The 2 s delay gives the impact sound time to play before the bullet and its
				// sound child are destroyed.
				Destroy( gameObject, 2.0f);
			}else{
				_scriptSFX.SfxShootImpact();
				Destroy( gameObject, 2.0f);
			}
		}
		
		else if(col.gameObject.tag == "collider" ){
			_scriptSFX.SfxShootImpact();
			Destroy( gameObject, 2.0f);
		}
	}
}
