/*
 * Draws a 50x50 power icon chosen from Balance.instance.balance on every OnGUI call outside
 * interactive cutscenes, including when balance is 0.
 */
using UnityEngine;

public class UIPower : MonoBehaviour
{
    public Texture mytexture;

    public const    float   BASE_WIDTH = 800.0f;
    public const    float   BASE_HEIGHT = 600.0f;

    public Texture[]  dashUIs;

    private         float   textureCrop_width;
    private         float   _baseHeightInverted;
    private         float   ratio;
    private         float   textureCrop_height = 1.0f;
    public          Vector2 position = new Vector2(0.0f, 0.0f);
    public          Vector2 offset = new Vector2(0.0f, 0.0f);
    public          Vector2 size = new Vector2(0.0f, 0.0f); 

	void Start () 
    {
        // dashUIs needs at least three entries, since CheckGUI indexes up to 2. The first entry's
        // width also sets the horizontal placement.
        mytexture = dashUIs[0];

        _baseHeightInverted = 1.0f / BASE_HEIGHT;

        position.x = Screen.width / 2.0f - (mytexture.width / 4) + offset.x;
        position.y = Screen.height + offset.y;

        textureCrop_width = 10.0f;
	}

    void OnGUI()
    {
        if(!ThirdPersonControllerCS.instance.inInterativeCutScene)
        {
            CheckGUI();

            // -2 is the lowest depth of the three HUD scripts, so this icon draws on top of
            // UIDecoBar and UIAttack.
            GUI.depth = -2;
            GUI.BeginGroup(new Rect(position.x, position.y, size.x, size.y));
            GUI.DrawTexture(new Rect(0, 0, 50, 50), mytexture);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// A balance of 0 maps to dashUIs[0] and -1 to dashUIs[1]; every other value, such as 1, maps
    /// to dashUIs[2].
    /// </summary>
    void CheckGUI()
    {
        if(Balance.instance.balance == 0)
        {
            mytexture = dashUIs[0];
        }
        else if(Balance.instance.balance == -1)
        {
            mytexture = dashUIs[1];
        }
        else
        {
            mytexture = dashUIs[2];
        }
    }
}
