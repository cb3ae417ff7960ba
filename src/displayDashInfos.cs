using UnityEngine;

/// <summary>
/// Shows whether the player's Dash can currently dash. The parent's GUIText shows the label, and
/// this object's GUIText shows OUI in green or NON in red. When enable is off, both texts are
/// cleared.
/// </summary>
public class displayDashInfos : MonoBehaviour {

	public GameObject player;
	public bool enable;

	private Dash dashInfos;

	// Use this for initialization
	void Start () {
		// player must have a Dash component, or OnGUI fails when enable is true.
		dashInfos = player.GetComponent<Dash>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
	
		if(enable){
			transform.parent.guiText.text = "Peut dasher : ";

			if(dashInfos.canDash){
				guiText.text = "OUI";
				guiText.material.color = Color.green;
			}else{
				guiText.text = "NON";
				guiText.material.color = Color.red;
			}
		}else{
			transform.parent.guiText.text = string.Empty;
			guiText.text = string.Empty;
		}
	}
}
