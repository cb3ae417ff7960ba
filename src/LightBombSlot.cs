/*
 * Draws one light-bomb bar with OnGUI. A clipping group's width follows this slot's fill: 83
 * pixels at 100, so a value of 50 gives 41.5. The texture is drawn at 256×16 inside the group, so
 * only its left part shows. x is centred with offset.x. y starts at the screen bottom, so offset.y
 * must be negative for the bar to appear. The bar is hidden during interactive cutscenes.
 */
using UnityEngine;

public class LightBombSlot : MonoBehaviour {

    public Texture mytexture;

    public Vector2 position = new Vector2(0,0);
    public Vector2 offset = new Vector2(0,0);
    public Vector2 size = new Vector2(0,0);

    public int slot =0;

    private float textureCrop_width;
    private float textureCrop_height = 1f; 

    public const float BASE_WIDTH = 800f;
    public const float BASE_HEIGHT = 600f;
    float _baseHeightInverted;
    float ratio;
	
	// Use this for initialization
	void Start () {
        _baseHeightInverted = 1f / BASE_HEIGHT;
        position.x = (Screen.width / 2f) - (mytexture.width / 4) + offset.x;
        position.y = Screen.height + offset.y;
        textureCrop_width = 10f;

       
            // The parent's active state is set once, at Start, from the cutscene flag. OnGUI
            // checks the same flag every frame.
            if (ThirdPersonControllerCS.instance.inInterativeCutScene)
            {
                transform.parent.gameObject.SetActive(false);
            }
            else
            {
                transform.parent.gameObject.SetActive(true);
            }
        
	}
	
	// Update is called once per frame
	void Update () {

        if (slot == 1)
        {
            size.x = (LightBombGauge.instance.qte1 / 100) * 83f;
        }
        else if(slot == 2)
        {
            size.x = (LightBombGauge.instance.qte2 / 100) * 83f;
        }
        else if(slot == 3)
        {
            size.x = (LightBombGauge.instance.qte3 / 100) * 83f;
        }
	}

    void OnGUI()
    {
        if (!ThirdPersonControllerCS.instance.inInterativeCutScene)
        {
            GUI.BeginGroup(new Rect(position.x, position.y, size.x, size.y));

            GUI.DrawTexture(new Rect(0f, 0f, 256 , 16), mytexture);
            
            GUI.EndGroup();
        }
    }
}
