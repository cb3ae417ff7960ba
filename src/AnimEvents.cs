/*
 * Receives animation events for a character. Start looks up a footstep sound component among
 * objects tagged AUDIO_Player and the Player transform, so it must run before any event fires.
 * Walk and run events play the matching footstep sound and, when the ground surface is snow,
 * project a footprint decal under the foot given by the event. The bullet event forwards to the
 * IADistance component on the parent object.
 */
using UnityEngine;
using ch.sycoforge.Decal;
using System.Linq;

public class AnimEvents : MonoBehaviour {
	private PlayerFootsteps _scriptSfxPlayerFootsteps;
	public EasyDecal DecalPrefab_A;
	public EasyDecal Footprint_L;
	public Transform[] Feet;
	private Transform _player; 
	// Use this for initialization
	void Start () {
		// The first AUDIO_Player object that carries a PlayerFootsteps component supplies the
		// sound player.
		_scriptSfxPlayerFootsteps = GameObject.FindGameObjectsWithTag("AUDIO_Player").Where(go => go.GetComponent<PlayerFootsteps>() != null).FirstOrDefault().GetComponent<PlayerFootsteps>();
		_player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Installé sur l'anim montée
	public void PlaySfxFootStep(int indexFoot){
		_scriptSfxPlayerFootsteps.PlayWalkFootstep();
		if(_scriptSfxPlayerFootsteps.groundSurface == PlayerFootsteps.GroundSurface.Snow){
			InstantiateFootPrint(indexFoot);
		}
	}

	//Installé sur l'anim montée
	public void PlaySfxRunFootStep(int indexFoot){
		_scriptSfxPlayerFootsteps.PlayRunFootstep();
		if(_scriptSfxPlayerFootsteps.groundSurface == PlayerFootsteps.GroundSurface.Snow){
			InstantiateFootPrint(indexFoot);
		}
	}
	
	void InstantiateFootPrint(int indexFoot){
		RaycastHit hit;
		if(Physics.Raycast(Feet[indexFoot].position, Vector3.down, out hit)){
			// Foot index 0 uses DecalPrefab_A and any other index uses Footprint_L. The decal is
			// placed where a downward ray from that foot hits, aligned to the surface normal and
			// turned by the player's local yaw.
			EasyDecal.ProjectAt( 
				indexFoot == 0 ? DecalPrefab_A.gameObject : Footprint_L.gameObject,
				hit.collider.gameObject, hit.point, 
				hit.normal.normalized, _player.localEulerAngles.y);
		}
	}
	
	public void CreateBulletDistEnemy(){		
		var shootingVariant = gameObject.transform.parent.gameObject.GetComponent<IADistance>(); 
		shootingVariant.InstantiateBullet();
	}
	
		
	
}
