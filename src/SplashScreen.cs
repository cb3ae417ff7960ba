/*
 * Shows two logos in turn through iTween camera fades, then loads the "IntroVideoLogo" scene. The
 * cursor is hidden from Awake onward.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour 
{
    private GUITexture myGUITexture;
    private int textureHeight;
    private int textureWidth;
    private int screenHeight;
    private int screenWidth;
    private int screenAspectRatio;
    private int textureAspectRatio;
    private int scaledHeight;
    private int scaledWidth;

    public Texture2D    jalvarelLogo;

    public Texture2D    pkfxLogo;

    void Awake()
    {
        // The string overload of GetComponent combined with "as" leaves myGUITexture null if no
        // GUITexture is attached.
        this.myGUITexture = this.gameObject.GetComponent("GUITexture") as GUITexture;
        Screen.showCursor = false;
    }

    void Start()
    {
        iTween.Init(this.gameObject);

        StartCoroutine("SetLogo");
    }

    /// <summary>
    /// Stretches the GUITexture over the screen by centring a screen-sized pixelInset on it. On a
    /// 1280x720 screen the inset is (-640, -360, 1280, 720).
    /// </summary>
    void SetTexture()
    {
        textureHeight       = guiTexture.texture.height;
        textureWidth        = guiTexture.texture.width;

        screenHeight        = Screen.height;
        screenWidth         = Screen.width;

        screenAspectRatio   = screenWidth / screenHeight;
        textureAspectRatio  = textureWidth / textureHeight;

        scaledWidth         = screenWidth;
        scaledHeight        = screenHeight;

        myGUITexture.pixelInset = new Rect(
                                        -scaledWidth / 2,
                                        -scaledHeight / 2,
                                        scaledWidth,
                                        scaledHeight);
    }

    /// <summary>
    /// Timeline: wait 1 s, then the first logo fades in over 1 s. 1 s later it fades out over 0.5
    /// s. 1 s later the second logo is swapped in and fades in. After 1 s more, its fade-out starts
    /// in the same frame the scene load is requested.
    /// </summary>
    IEnumerator SetLogo()
    {
        yield return new WaitForSeconds(1.0f);

        iTween.CameraFadeAdd(jalvarelLogo, 10);
        iTween.CameraFadeTo(1.0f, 1.0f);

        yield return new WaitForSeconds(1.0f);

        iTween.CameraFadeTo(0.0f, 0.5f);

        yield return new WaitForSeconds(1.0f);

        iTween.CameraFadeSwap(pkfxLogo);
        iTween.CameraFadeTo(1.0f, 1.0f);

        yield return new WaitForSeconds(1.0f);

        iTween.CameraFadeTo(0.0f, 0.5f);

        Application.LoadLevel("IntroVideoLogo");
    }
}
