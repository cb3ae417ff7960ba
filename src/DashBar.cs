using UnityEngine;

public class DashBar : MonoBehaviour {

	public const float BASE_WIDTH = 800f;
	public const float BASE_HEIGHT = 600f;
	public Texture mytexture;

	public Vector2 position  = new Vector2(0,0);//coorodonnee sur l'écran
	public Vector2 offset    = new Vector2(0,0);//decalage par rapport ecrant
	public Vector2 size      = new Vector2(0,0);//hauteur et longueur de la barre

	public float dash;

	private float textureCrop_width;
	private float textureCrop_height = 1.0f;
	private float _baseHeightInverted;
	private float ratio;

	// Use this for initialization
	void Start () {
		
		_baseHeightInverted = 1 / BASE_HEIGHT;

		//**** position barre à l'écran ****
		position.x = Screen.width/2f - mytexture.width/4 + offset.x;
		// GUI y counts down from the top, so this is the bottom edge; offset.y must be negative
		// for the bar to show.
		position.y = Screen.height + offset.y;

		textureCrop_width = 10;

		//si etat cinématique desactiver barre dash
		if(ThirdPersonControllerCS.instance.inInterativeCutScene){

			GameObject myBar = GameObject.Find("gauge_BG");
			myBar.guiTexture.enabled = false;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// hp is a float, so this scales 0–100 onto 0–250 pixels: hp 40 gives 100, hp 100 the full
		// 250.
		size.x =(( DashGauge.instance.hp / 100 ) * 250 );


	}

	void OnGUI(){

		if(!ThirdPersonControllerCS.instance.inInterativeCutScene) {
			// The group crops the 252-pixel texture to size, so the bar shortens with hp.
			GUI.BeginGroup( new Rect(position.x, position.y, size.x, size.y));
			GUI.DrawTexture( new Rect(0, 0, 250+2, 20+2), mytexture );
			GUI.EndGroup();
		}
	}
}
