/*
 * Trigger volume that reacts when a Player-tagged object enters. Enable slides the IntroHolder
 * panel in, swapping its texture if one is set; Disable slides it out; End does nothing.
 */
using UnityEngine;

public class IntroEventsTrigger : MonoBehaviour 
{
	public enum ActionTypes { Enable, Disable, End }
	public ActionTypes action;
	public int argument;
	public Texture2D displayedScreen;
	
	void OnTriggerEnter(Collider c) 
	{
		if(c.gameObject.tag == "Player")
		{
			if(action == ActionTypes.Enable)
			{
				IntroHolder.instance.Enable();
				
				if(displayedScreen != null)
				{
					IntroHolder.instance.myGUITexture.texture = displayedScreen;
				}
			}
			else if(action == ActionTypes.Disable)
			{
				// An argument of 1 ends in ReplaceDark; any other value ends in ReplaceLight.
				IntroHolder.instance.Disable(argument);
			}
			else if(action == ActionTypes.End)
			{
			}
		}
	}
}
