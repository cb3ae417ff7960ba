/*
 * Sets the player's footstep surface as the player crosses this trigger: type on entry and
 * exitType on exit. For example, an ice patch laid on snow would use Ice and Snow, so steps sound
 * icy inside and snowy after leaving.
 */
using UnityEngine;
using System.Linq;

public class SfxFootstepTrigger : MonoBehaviour 
{	
	public enum Type { Dirt, Ice, Snow, Stone }
	public Type type;
	public Type exitType;

	PlayerFootsteps _scriptSfxFootstep;

	// Use this for initialization
	void Start () 
	{
		// Takes the first AUDIO_Player-tagged object that has a PlayerFootsteps. If none has one,
		// FirstOrDefault yields null and the chained GetComponent throws.
		_scriptSfxFootstep = GameObject.FindGameObjectsWithTag("AUDIO_Player")
					  						.Where(go => go.GetComponent<PlayerFootsteps>() != null)
					 					 	.FirstOrDefault().GetComponent<PlayerFootsteps>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			switch(type)
			{
			// Each trigger type maps to the surface of the same name.
			case Type.Dirt:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Dirt;
				break;
			case Type.Ice:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Ice;
				break;
			case Type.Stone:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Stone;
				break;
			case Type.Snow:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Snow;
				break;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			switch(exitType)
			{
			case Type.Dirt:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Dirt;
				break;
			case Type.Ice:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Ice;
				break;
			case Type.Stone:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Stone;
				break;
			case Type.Snow:
				_scriptSfxFootstep.groundSurface = PlayerFootsteps.GroundSurface.Snow;
				break;			}
		}
	}
}
