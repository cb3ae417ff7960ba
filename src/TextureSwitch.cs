/*
 * Shows a blinking button prompt while the player's Dash component reports canClimb, and hides the
 * texture and its child GUI Text otherwise.
 */
using UnityEngine;

public class TextureSwitch : MonoBehaviour
{
	public Texture btnA;
	public Texture btnAFat;
	
	private Texture displayedButton;

	public GameObject player;
	
	float timerSwitch = 0.3f;
	
	// Use this for initialization
	void Start ()
	{
		displayedButton = btnA;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(player.GetComponent<Dash>().canClimb == true)
		{
			GetComponent<GUITexture>().enabled = true;
			transform.FindChild("GUI Text").GetComponent<GUIText>().enabled = true;
			GetComponent<GUITexture>().texture = displayedButton;
			
			// Alternates btnA and btnAFat every 0.3 s. The countdown only runs while the prompt is
			// shown, so it resumes where it stopped when the prompt reappears.
			timerSwitch -= Time.deltaTime;
			
			if(timerSwitch < 0)
			{
				if(displayedButton == btnA)
				{
					displayedButton = btnAFat;
					timerSwitch = 0.3f;
				}
				else if(displayedButton == btnAFat)
				{
					displayedButton = btnA;
					timerSwitch = 0.3f;
				}
			}

		}
		else
		{
			GetComponent<GUITexture>().enabled = false;
			transform.FindChild("GUI Text").GetComponent<GUIText>().enabled = false;
		}
	}
}
