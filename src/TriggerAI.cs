/*
 * On player entry, calls aiManager.UpdateStateAI and deactivates its own object, stopping further
 * triggers.
 */
using UnityEngine;

public class TriggerAI : MonoBehaviour
{
	public AIManager aiManager;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.aiManager.UpdateStateAI();
			base.gameObject.SetActive(false);
		}
	}
}
