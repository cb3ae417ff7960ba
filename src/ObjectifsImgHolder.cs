using UnityEngine;


/// <summary>
/// Objective image slid on and off screen by iTween, parked off screen at x 1.5 in viewport space.
/// </summary>
public class ObjectifsImgHolder : MonoBehaviour 
{
    public static ObjectifsImgHolder instance;

	//Variables
	public GUITexture myGUITexture;
    
    float xPosition;
    float yPosition;

	int textureHeight, textureWidth;
	int screenHeight, screenWidth;
	float screenAspectRatio;
	float textureAspectRatio;
	float scaledHeight, scaledWidth;

	public float viewPosX;
	public float viewPosY = 0.7f;

	//Array des objectifs
	public Texture2D[] objectifs;

    void Awake()
    {
        instance = this;
		myGUITexture = guiTexture;
    }

	//AJUSTEMENT DES TEXTURES DU GUI
	void Start()
	{
		iTween.Init (gameObject);

		textureHeight = guiTexture.texture.height;
		textureWidth = guiTexture.texture.width;
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		// Float division: 1920x1080 gives about 1.78, and a screen taller than wide less than 1.
		screenAspectRatio = (float)screenWidth / screenHeight;
		textureAspectRatio = (float)textureWidth / textureHeight;
		// The scaled size is the texture's times the screen ratio; the division keeps its proportions.
		scaledWidth    = textureWidth * screenAspectRatio;
		scaledHeight    = scaledWidth / textureAspectRatio;


		xPosition = 0;
		yPosition = 0;
		//Je met mon texture à l'échelle de l'écran en divisant les paramètres par 20.
		myGUITexture.pixelInset = new Rect (xPosition, yPosition, scaledWidth * 0.05f, scaledHeight*0.05f);

		// Starts off screen to the right; Enable slides it in.
		transform.position = new Vector3 (1.5f, viewPosY, 0);

		
	}

	/// <summary>
	/// Resets the inset every frame to the full scaled size, replacing the 0.05 scale set in Start.
	/// </summary>
	void Update ()
	{
		//Permet de s'ajuster lors d'un changement de résolution
		myGUITexture.pixelInset = new Rect (xPosition, yPosition, scaledWidth, scaledHeight);


		//Debug pour Enable ou Disable
		if (Input.GetKeyDown (KeyCode.Alpha1)) 
		{
			Enable ();
			
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha2)) 
		{
			Disable();
			
			
		}
	}

	//Fonction pour renter les textures
	public void Enable()
	{
		// Two-second slide to viewPosX, viewPosY in viewport space.
		iTween.MoveTo (myGUITexture.gameObject, new Vector3 (viewPosX, viewPosY, 0), 2);
	}

	//Fonction pour sortir les textures
	public void Disable()
	{
		iTween.MoveTo (myGUITexture.gameObject, new Vector3 (1.5f, viewPosY, 0), 2);
	}

}
