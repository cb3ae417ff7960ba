/*
 * Draws a 55x55 attack icon chosen from Balance.instance.balance. The icon is hidden during
 * interactive cutscenes and whenever balance is 0.
 */
using UnityEngine;

public class UIAttack : MonoBehaviour
{
    public Texture mytexture;

    public const    float   BASE_WIDTH = 800.0f;
    public const    float   BASE_HEIGHT = 600.0f;

    public          Texture[]  dashUIs;

    private         float   textureCrop_width;
    private         float   _baseHeightInverted;
    private         float   ratio;
    private         float   textureCrop_height = 1.0f;
    public          Vector2 position = new Vector2(0.0f, 0.0f);
    public          Vector2 offset = new Vector2(0.0f, 0.0f);
    public          Vector2 size = new Vector2(0.0f, 0.0f); 

	void Start () 
    {
        mytexture = dashUIs[0];

        _baseHeightInverted = 1.0f / BASE_HEIGHT;

        // The position is computed once here, and width / 4 is integer division. With a 1024x768
        // screen, a 128-pixel texture and offset (0, -80), the group sits at (480, 688), so
        // offset.y must be negative for the icon to appear.
        position.x = Screen.width / 2.0f - (mytexture.width / 4) + offset.x;
        position.y = Screen.height + offset.y;

        textureCrop_width = 10.0f;
	}

    void OnGUI()
    {
        if(!ThirdPersonControllerCS.instance.inInterativeCutScene)
        {
            if(Balance.instance.balance != 0)
            {
                CheckGUI();

                GUI.depth = 0;
                // BeginGroup clips to size, so size must be at least 55x55 for the whole icon to
                // show. Depth 0 puts it behind UIDecoBar (-1) and UIPower (-2).
                GUI.BeginGroup(new Rect(position.x, position.y, size.x, size.y));
                GUI.DrawTexture(new Rect(0, 0, 55, 55), mytexture);
                GUI.EndGroup();
            }
        }
    }

    /// <summary>
    /// A balance of -1 selects dashUIs[0] and 1 selects dashUIs[1]; any other value keeps the
    /// previous texture.
    /// </summary>
    void CheckGUI()
    {
        if(Balance.instance.balance == -1)
        {
            mytexture = dashUIs[0];
        }
        else if (Balance.instance.balance == 1)
        {
            mytexture = dashUIs[1];
        }
    }
}
