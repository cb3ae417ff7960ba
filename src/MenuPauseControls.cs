/*
 * Shows the controls image in the chosen language. Pressing B plays the return sound and switches
 * back to the main menu object.
 */
using System.Linq;
using UnityEngine;

public class MenuPauseControls : MonoBehaviour
{
    #region Variables
    public Texture2D controlsFR;
    public Texture2D controlsEN;
    public GUITexture currentControlsTexture;
    public GameObject main;

    //SCRIPT - Main
    MenuSounds _scriptSFXMenu;
    #endregion
    public void updateTexture(bool isEN)
    {
        if (isEN) { currentControlsTexture.texture = controlsEN; }
        else { currentControlsTexture.texture = controlsFR; }
    }

    // Use this for initialization
    void Start()
    {
        // Takes the MenuSounds from the first "Audio"-tagged object that has one.
        _scriptSFXMenu = GameObject.FindGameObjectsWithTag("Audio").Where(go => go.GetComponent<MenuSounds>() != null).FirstOrDefault().GetComponent<MenuSounds>();
    }

    // Update is called once per frame
    void Update()
    {
        //Input Back Button
        if (Input.GetButtonDown("B"))
        {
            _scriptSFXMenu.PlaySfxReturn();
            // Main is shown before this object hides itself; once inactive, this Update stops
            // running until something reactivates the object.
            main.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
