/*
 * Draws an enemy health-bar texture through OnGUI at `position` with `size`, only while the object
 * is active. Start hides the object and sets the bar's x from the screen and texture widths, with
 * y at 13 pixels from the top. DisplayEnemyLife reactivates the object and passes the health value
 * to EnemyLifeBar's static instance.
 */
using UnityEngine;

public class lifeGaujeEnemy : MonoBehaviour {

	public Texture mytexture;
	public int guidepth;
	public Vector2 position = new Vector2(0,0);
	public Vector2 size = new Vector2(0,0);

	// Use this for initialization
	void Start () {
		Hide();
		 // width/4 on the texture is integer division; a 1920-wide screen and a 400-wide texture
		 // give 960 - 100 = 860.
		 position.x = Screen.width/2f - mytexture.width/4 ;
		position.y = 13;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DisplayEnemyLife(float currentEnemyhealth)
	{
		gameObject.SetActive(true);
		EnemyLifeBar.instance.currentHealth = currentEnemyhealth;
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	
	}

	void OnGUI()
	{
		GUI.depth = guidepth;
		// The bar is not drawn during an interactive cut scene.
		if(ThirdPersonControllerCS.instance.inInterativeCutScene == false)
		{
			
			GUI.BeginGroup (new Rect (position.x,position. y, size.x, size.y));
			GUI.DrawTexture(new Rect(0,0,size.x, size.y), mytexture);
			GUI.EndGroup();
		}
	}
}
