/*
 * Draws a 210x32 decorative bar at a position fixed in Start, except during interactive cutscenes.
 */
using UnityEngine;

public class UIDecoBar : MonoBehaviour
{
    public Texture mytexture;

    public const    float   BASE_WIDTH = 800.0f;
    public const    float   BASE_HEIGHT = 600.0f;

    private         float   textureCrop_width;
    private         float   _baseHeightInverted;
    private         float   ratio;
    private         float   textureCrop_height = 1.0f;
    public          Vector2 position = new Vector2(0.0f, 0.0f);
    public          Vector2 offset = new Vector2(0.0f, 0.0f);
    public          Vector2 size = new Vector2(0.0f, 0.0f); 

	void Start () 
    {
        _baseHeightInverted = 1.0f / BASE_HEIGHT;

        // mytexture must be set in the inspector because its width is read here. For a 210-pixel
        // texture, the integer division 210 / 4 shifts the bar 52 pixels left of centre before
        // offset.x is added.
        position.x = Screen.width / 2.0f - (mytexture.width / 4) + offset.x;
        position.y = Screen.height + offset.y;

        textureCrop_width = 10.0f;
	}

    void OnGUI()
    {
        if(!ThirdPersonControllerCS.instance.inInterativeCutScene)
        {
            GUI.BeginGroup(new Rect(position.x, position.y, size.x, size.y));
            // A depth of -1 draws this bar above UIAttack (0) and below UIPower (-2).
            GUI.depth = -1;
            GUI.DrawTexture(new Rect(0, 0, 210, 32), mytexture);
            GUI.EndGroup();
        }
    }

}
