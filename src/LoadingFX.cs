using UnityEngine;

public class LoadingFX : MonoBehaviour
{
	public Texture		BGTexture;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI () 
	{
		// draw texture in the middle of the screen
		GUI.depth = 0;
		// A 64x64 icon centred on screen: its corner sits 32 pixels left and above the centre.
		GUI.DrawTexture(new Rect(Screen.width / 2 - 64 / 2, Screen.height / 2 - 64 / 2, 64, 64), BGTexture, ScaleMode.StretchToFill, true, 0);
	}
}
