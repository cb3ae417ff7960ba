using UnityEngine;
using System.Linq;


//le script se trouve sur le personage, c'est sa vie. Ainsi que la regen
public class lifeGauje : MonoBehaviour {
	
	/// <summary>
	/// The last lifeGauje to run Start wins this static, so only one instance should exist in a
	/// scene.
	/// </summary>
	public static lifeGauje instance;
	public float hp = 100;
	public float regenSpeed;
	private SfxplayerHitCac _scriptSfxHit;

	void Start(){
		instance = this;
		// Throws in Start if no object tagged AUDIO_Player carries SfxplayerHitCac, since
		// FirstOrDefault returns null.
		_scriptSfxHit = GameObject.FindGameObjectsWithTag ("AUDIO_Player").Where (go => go.GetComponent<SfxplayerHitCac> () != null).FirstOrDefault ().GetComponent<SfxplayerHitCac> ();
	}
	
	void Update () {

		// Clamping runs before regen, so hp can end a frame slightly above 100 and is pulled back
		// next frame.
		if (hp > 100) {
			hp = 100;
		}
		
		if (hp < 0) {
			hp = 0;
		}

		if (hp < 100) {
			// Regen uses the player clock, e.g. regenSpeed 5 over 0.5 s of playerDeltaTime adds
			// 2.5 hp.
			hp += TimeManager.instance.playerDeltaTime * regenSpeed ;
		}

		//TEST TO KILL OP
		if ( Input.GetKey( KeyCode.RightShift ) && Input.GetKeyDown(KeyCode.A) ) {
			PlayerRespawn.instance.StartCoroutine ("Respawn");	
		}
	}
	
	///<summary voir le TEAM Google pour la gestion des values>
	///Update of the TakeDammage function
	/// float dammage : amount of dammage the enemy deal
	/// bool isDark : is the dammage is fron dark
	/// bool otherDamageType : sera true si c'est une AE true
	/// GameObject fromWho : la source making dammage
	/// </summary>
	public void TakeDammage (float dammage, bool isDark, bool otherDamageType, GameObject fromWho) {
		DamagesGUI.instance.StartCoroutine ("IncreaseAlpha");
		_scriptSfxHit.PlaySfxPlayerHitCac ();
		
		// isDark, otherDamageType and fromWho do not change the amount taken; the full dammage is
		// subtracted.
		hp -= dammage;
		
		// Hits landing while hp is already 0 start Respawn again each time.
		if (hp <= 0) {
			hp = 0;
			PlayerRespawn.instance.StartCoroutine ("Respawn");
		}
	}
}
