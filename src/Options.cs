/*
 * Drives the options menu. Awake loads the language and Y-axis choices from PlayerPrefs. Update
 * moves the highlight with the stick across five rows (0 quality, 1 volume, 2 Y axis, 3 language,
 * 4 credits) and changes the highlighted value. A commits the quality level and saves the
 * preferences; B returns to the main menu. Volume takes effect at once. UpdateGUI redraws the
 * highlight and always ends in UpdateLanguage, which rewrites the labels here and on the main
 * menu.
 */
using System.Linq;
using UnityEngine;

public class Options : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// The highlighted row, kept between 0 and 4: Down only increments while it is 3 or less, and
    /// Up only decrements above 0.
    /// </summary>
    public int menuItem = 0;
    /// <summary>
    /// Seconds since the last accepted stick step; Update resets it to 0 after each one.
    /// </summary>
    private float timer;
    /// <summary>
    /// Minimum seconds between stick steps, so a held stick repeats at this rate: 0.2 gives about
    /// five steps a second.
    /// </summary>
    public float timerTXTScroll = 0.2f;

    public GUIText qualityTXT; // Qualité (texte où il faudra switcher lang)
    public GUIText qualityItemTXT; // Moyen, Haut, Ultra

    public GUIText volumeTXT; // "Volume"
    public GUIText yAxisTXT; // "Y axis"
    public GUIText langueTXT; // "Langue"
    public GUIText creditsTXT; // "Crédits"

    public GUITexture selector;

    // VARIABLES DES QUALITES :
    public string[] qualities;
    /// <summary>
    /// Quality offset, kept between -2 and 2 by the left and right checks. ApplyChange maps it to
    /// quality level offset + 3 (-2 gives 1, 2 gives 5), and UpdateQualityTXT reads array entry
    /// offset + 2, so both name arrays need five entries.
    /// </summary>
    public int qualitiesNumber;
    public GUIText qualityITEM;

    // VARIABLES DU VOLUME :
    public GUITexture selectorVolume;
    public GUITexture bgVolume;

    public Texture selectorVolumeOn;
    public Texture selectorVolumeOff;

    public Texture bgVolumeOn, bgVolumeOff;
    /// <summary>
    /// Percent 0..100: a step that would overshoot stops at the bound.
    /// </summary>
    public float volume = 100;
    /// <summary>
    /// Volume step multiplier. It grows by 0.5 for each accepted step and resets to 1 when the
    /// stick is centred. Holding left from 100 gives steps of 2, 3, 4, 5: 98, 95, 91, 86.
    /// </summary>
    float _speedVolume = 1;

    // VARIABLES DU Y AXIS
    public bool isYInverted;
    public GUIText yGUI;

    public Texture yesTEXTOn;
    public Texture noTEXTOn;

    public Texture yesTEXTOff;
    public Texture noTEXTOff;

    // VARIABLES DE LANGUE
    public bool isEnglish;
    public GUIText language;

    public GameObject main; // référence à menuMain

    public GUIText confirmer, retour;

    // VARIABLES TRADUCTION
    public string[] qualityLvlEN; // eng
    public string[] qualityLvlFR; // fr

    public GUIText newGame;
    public GUIText options;
    public GUIText credits;
    public GUIText quit;

    //SCRIPT - Main
    MenuSounds _scriptSFXMenu;
    #endregion

    #region First initialization
    void Awake()
    {
        if (PlayerPrefs.HasKey("Language"))
        {
            // A stored "EN" means English, and any other stored value means French.
            if (PlayerPrefs.GetString("Language") == "EN")
            {
                isEnglish = true;
            }
            else
            {
                isEnglish = false;
            }
        }
        else 
        {
            //Langue du système
            if (Application.systemLanguage == SystemLanguage.French)
            {
                isEnglish = false;
                PlayerPrefs.SetString("Language", "FR");
            }
            else
            {
                isEnglish = true;
                PlayerPrefs.SetString("Language", "EN");
            }
        }


        // Only the exact string "true" inverts the axis; anything else, including a missing key,
        // leaves it normal.
        if (PlayerPrefs.GetString("YAxis") == "true")
        {
            isYInverted = true;
        }
        else
        {
            isYInverted = false;
        }

    }

    // Use this for initialization
    void Start()
    {
        // Start sets the highlight and all labels before the sound component is looked up; none of
        // these three calls plays a sound.
        UpdateGUI();
        UpdateQualityTXT();
        UpdateLanguage();
        // Uses the MenuSounds on the first "Audio"-tagged object that has one.
        _scriptSFXMenu = GameObject.FindGameObjectsWithTag("Audio").Where(go => go.GetComponent<MenuSounds>() != null).FirstOrDefault().GetComponent<MenuSounds>();

    }

    #endregion


    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;


        //Input Controller
        if (timer > timerTXTScroll)
        {
            // A dead zone of 0.4 ignores small stick tilts. Because of the else-if order, vertical
            // input wins over horizontal when both are tilted.
            if (Input.GetAxis("Vertical") < -0.4f) //Down
            {
                // Moving down from row 4 is ignored, but the GUI refresh and timer reset still
                // happen.
                if (menuItem <= 3)
                {
                    menuItem++;
                    _scriptSFXMenu.PlaySfxHighlight();
                }
                // Refreshes even without a move, so the highlight always matches menuItem.
                UpdateGUI();

                timer = 0;
            }
            else if (Input.GetAxis("Vertical") > 0.4f) //Up
            {
                if (menuItem > 0)
                {
                    menuItem--;
                    _scriptSFXMenu.PlaySfxHighlight();
                }

                UpdateGUI();

                timer = 0;
            }
            else if (Input.GetAxis("Horizontal") < -0.4f) //left
            {
                // Left on the quality row lowers the offset, stopping at -2.
                if (menuItem == 0 && qualitiesNumber > -2)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    qualitiesNumber--; //Change les qualitées du jeu
                    UpdateQualityTXT();
                }
                else if (menuItem == 1 && volume > 0)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    // Clamps at 0, so a large accelerated step lands exactly on the bound.
                    volume = Mathf.Max(volume - 2 * _speedVolume, 0); //Change le volume du jeu
                    _speedVolume += 0.5f;
                    UpdateVolume();
                }
                else if (menuItem == 2)
                {
                    // The Y-axis row toggles on both left and right, since it has only two states.
                    isYInverted = !isYInverted;
                    _scriptSFXMenu.PlaySfxJauge();
                    // Refreshes the Yes/No or Oui/Non text for the new value.
                    UpdateLanguage();
                }
                else if (menuItem == 3)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    // Switching language relabels the whole menu right away, but PlayerPrefs keeps
                    // the old choice until ApplyChange runs.
                    isEnglish = !isEnglish;
                    UpdateLanguage();
                    if (isEnglish) { language.text = "English"; }
                    else { language.text = "Français"; }
                }

                // Horizontal steps also refresh the GUI and reset the timer, even when at a bound.
                UpdateGUI();

                timer = 0;
            }
            else if (Input.GetAxis("Horizontal") > 0.4f) //right
            {
                // Right on the quality row raises the offset, stopping at 2.
                if (menuItem == 0 && qualitiesNumber < 2)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    qualitiesNumber++; //Change les qualitées du jeu
                    UpdateQualityTXT();
                }
                else if (menuItem == 1 && volume < 100)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    // Clamps at 100: from 99 with a step of 2, the result is 100, not 101.
                    volume = Mathf.Min(volume + 2 * _speedVolume, 100); //Change le volume du jeu
                    _speedVolume += 0.5f;
                    UpdateVolume();
                }
                else if (menuItem == 2)
                {
                    isYInverted = !isYInverted;
                    _scriptSFXMenu.PlaySfxJauge();
                    UpdateLanguage();
                }
                else if (menuItem == 3)
                {
                    _scriptSFXMenu.PlaySfxJauge();
                    isEnglish = !isEnglish;
                    UpdateLanguage();
                    if (isEnglish) { language.text = "English"; }
                    else { language.text = "Français"; }
                }

                UpdateGUI();

                timer = 0;
            }
            else
            {
                // Only runs once the repeat interval has passed with the stick centred, so
                // releasing the stick resets volume acceleration.
                _speedVolume = 1;
            }
        }

        //Input Apply Button
        if (Input.GetButtonDown("A"))
        {
            // A applies every pending setting, whichever row is highlighted.
            _scriptSFXMenu.PlaySfxSelect();
            ApplyChange();
        }

        //Input Back Button
        if (Input.GetButtonDown("B"))
        {
            // B leaves without applying. The pending values stay in this component's fields, so
            // they are still shown if the menu is reopened.
            _scriptSFXMenu.PlaySfxReturn();
            main.SetActive(true);
            gameObject.SetActive(false);
        }

    }

    //Met les qualitées en ACTION lorsqu'on clique sur confirmer dans le menu Option
    void ApplyChange()
    {
        //QUALITE
        if (qualitiesNumber == -2) { QualitySettings.SetQualityLevel(1, true); }
        else if (qualitiesNumber == -1) { QualitySettings.SetQualityLevel(2, true); }
        else if (qualitiesNumber == 0) { QualitySettings.SetQualityLevel(3, true); }
        else if (qualitiesNumber == 1) { QualitySettings.SetQualityLevel(4, true); }
        else if (qualitiesNumber == 2) { QualitySettings.SetQualityLevel(5, true); }

        //Y AXIS
        if (isYInverted)
        {
            // Saved as the strings Awake compares against.
            PlayerPrefs.SetString("YAxis", "true");
        }
        else { PlayerPrefs.SetString("YAxis", "false"); }


        //LANGUAGE
        if (isEnglish)
        {
            // Saved as "EN" or "FR", the values Awake reads back.
            PlayerPrefs.SetString("Language", "EN");
        }
        else { PlayerPrefs.SetString("Language", "FR"); }
    }

    //Update la barre de volume
    void UpdateVolume()
    {
        // The knob's x runs from 269 at volume 0 to 394 at 100 (1.25 pixels per percent).
        // AudioListener.volume takes 0..1, so 50 becomes 0.5.
        selectorVolume.pixelInset = new Rect(269 + volume * 1.25f, selectorVolume.pixelInset.y, selectorVolume.pixelInset.width, selectorVolume.pixelInset.height);
        AudioListener.volume = volume / 100;
    }

    //Update quality textes
    void UpdateQualityTXT()
    {
        //EN
        if (isEnglish)
        {
            // The shown name is entry qualitiesNumber + 2 of the array for the current language.
            if (qualitiesNumber == -2) { qualityItemTXT.text = qualityLvlEN[0]; }
            else if (qualitiesNumber == -1) { qualityItemTXT.text = qualityLvlEN[1]; }
            else if (qualitiesNumber == 0) { qualityItemTXT.text = qualityLvlEN[2]; }
            else if (qualitiesNumber == 1) { qualityItemTXT.text = qualityLvlEN[3]; }
            else if (qualitiesNumber == 2) { qualityItemTXT.text = qualityLvlEN[4]; }
        }
        //FR
        else
        {
            if (qualitiesNumber == -2) { qualityItemTXT.text = qualityLvlFR[0]; }
            else if (qualitiesNumber == -1) { qualityItemTXT.text = qualityLvlFR[1]; }
            else if (qualitiesNumber == 0) { qualityItemTXT.text = qualityLvlFR[2]; }
            else if (qualitiesNumber == 1) { qualityItemTXT.text = qualityLvlFR[3]; }
            else if (qualitiesNumber == 2) { qualityItemTXT.text = qualityLvlFR[4]; }
        }
    }

    #region Graphical Update
    /// <summary>
    /// Each branch puts the selector 50 pixels lower per row (y 220, 170, 120, 70, 20) and shows
    /// the highlighted row white at size 35, the rest gray at 30. The volume bar uses its On
    /// textures only while row 1 is highlighted.
    /// </summary>
    void UpdateGUI()
    {
        //menuItem 0
        if (menuItem == 0)
        {
            selector.pixelInset = new Rect(selector.pixelInset.x, 220, selector.pixelInset.width, selector.pixelInset.height);

            //Qualities
            qualityTXT.color = Color.white;
            qualityTXT.fontSize = 35;

            qualityITEM.color = Color.white;
            qualityITEM.fontSize = 35;

            //Volume
            selectorVolume.texture = selectorVolumeOff;
            bgVolume.texture = bgVolumeOff;
            volumeTXT.color = Color.gray;
            volumeTXT.fontSize = 30;

            //Y Axis
            yAxisTXT.color = Color.gray;
            yAxisTXT.fontSize = 30;

            // Always writes the French Yes/No here; the UpdateLanguage call at the end replaces it
            // in English.
            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }
            yGUI.color = Color.gray;
            yGUI.fontSize = 30;


            //Language
            langueTXT.color = Color.gray;
            langueTXT.fontSize = 30;

            //Credits
            creditsTXT.color = Color.gray;
            creditsTXT.fontSize = 30;

            //language
            language.color = Color.gray;
            language.fontSize = 30;


        }

        //menuItem 1
        else if (menuItem == 1)
        {
            selector.pixelInset = new Rect(selector.pixelInset.x, 170, selector.pixelInset.width, selector.pixelInset.height);

            //Qualities
            qualityTXT.color = Color.gray;
            qualityTXT.fontSize = 30;

            qualityITEM.color = Color.gray;
            qualityITEM.fontSize = 30;

            //Volume
            volumeTXT.color = Color.white;
            volumeTXT.fontSize = 35;
            selectorVolume.texture = selectorVolumeOn;
            bgVolume.texture = bgVolumeOn;


            //Y Axis
            yAxisTXT.color = Color.gray;
            yAxisTXT.fontSize = 30;
            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }
            yGUI.color = Color.gray;
            yGUI.fontSize = 30;


            //Language
            langueTXT.color = Color.gray;
            langueTXT.fontSize = 30;

            //language
            language.color = Color.gray;
            language.fontSize = 30;

            //Credits
            creditsTXT.color = Color.gray;
            creditsTXT.fontSize = 30;
        }

        //menuItem 2
        else if (menuItem == 2)
        {
            selector.pixelInset = new Rect(selector.pixelInset.x, 120, selector.pixelInset.width, selector.pixelInset.height);

            //Qualities
            qualityTXT.color = Color.gray;
            qualityTXT.fontSize = 30;

            qualityITEM.color = Color.gray;
            qualityITEM.fontSize = 30;


            //Volume
            volumeTXT.color = Color.gray;
            volumeTXT.fontSize = 30;
            selectorVolume.texture = selectorVolumeOff;
            bgVolume.texture = bgVolumeOff;


            //Y Axis
            yAxisTXT.color = Color.white;
            yAxisTXT.fontSize = 35;
            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }
            yGUI.color = Color.white;
            yGUI.fontSize = 35;


            //Language
            langueTXT.color = Color.gray;
            langueTXT.fontSize = 30;

            //language
            language.color = Color.gray;
            language.fontSize = 30;

            //Credits
            creditsTXT.color = Color.gray;
            creditsTXT.fontSize = 30;
        }

        //menuItem 3
        else if (menuItem == 3)
        {
            selector.pixelInset = new Rect(selector.pixelInset.x, 70, selector.pixelInset.width, selector.pixelInset.height);

            //Qualities
            qualityTXT.color = Color.gray;
            qualityTXT.fontSize = 30;
            qualityITEM.color = Color.gray;
            qualityITEM.fontSize = 30;

            //Volume
            selectorVolume.texture = selectorVolumeOff;
            bgVolume.texture = bgVolumeOff;
            volumeTXT.color = Color.gray;
            volumeTXT.fontSize = 30;

            //Y Axis
            yAxisTXT.color = Color.gray;
            yAxisTXT.fontSize = 30;
            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }
            yGUI.color = Color.gray;
            yGUI.fontSize = 30;

            //Language
            langueTXT.color = Color.white;
            langueTXT.fontSize = 35;

            //language
            language.color = Color.white;
            language.fontSize = 35;

            //Credits
            creditsTXT.color = Color.gray;
            creditsTXT.fontSize = 30;
        }

        //menuItem 4
        else if (menuItem == 4)
        {
            // The credits row only gets highlighted: no horizontal branch handles row 4.
            selector.pixelInset = new Rect(selector.pixelInset.x, 20, selector.pixelInset.width, selector.pixelInset.height);

            //Qualities
            qualityTXT.color = Color.gray;
            qualityTXT.fontSize = 30;

            qualityITEM.color = Color.gray;
            qualityITEM.fontSize = 30;

            //Volume
            volumeTXT.color = Color.gray;
            volumeTXT.fontSize = 30;
            selectorVolume.texture = selectorVolumeOff;
            bgVolume.texture = bgVolumeOff;


            //Y Axis
            yAxisTXT.color = Color.gray;
            yAxisTXT.fontSize = 30;
            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }
            yGUI.color = Color.gray;
            yGUI.fontSize = 30;

            //Language
            langueTXT.color = Color.gray;
            langueTXT.fontSize = 30;

            //language
            language.color = Color.gray;
            language.fontSize = 30;

            //Credits
            creditsTXT.color = Color.white;
            creditsTXT.fontSize = 35;
        }
        // Runs last so the labels and Yes/No text match the current language after every redraw.
        UpdateLanguage();
    }
    #endregion



    /// <summary>
    /// Public, so other code can relabel the menus. Besides the option labels, it rewrites the main
    /// menu's New Game, Options/Settings, Credits and Quit texts. It also calls UpdateQualityTXT so
    /// the quality name follows the language.
    /// </summary>
    public void UpdateLanguage()
    {

        //FRANCAIS
        if (!isEnglish)
        {
            qualityTXT.text = "Qualité";
            yAxisTXT.text = "Inverser l'axe Y";
            langueTXT.text = "Langue";
            confirmer.text = "Appliquer";
            retour.text = "Retour";
            UpdateQualityTXT();

            if (isYInverted) { yGUI.text = "Oui"; }
            else { yGUI.text = "Non"; }

            //NEW GAME MENU
            credits.text = "Credits";
            newGame.text = "Nouvelle Partie";
            options.text = "Options";
            quit.text = "Quitter";
        }

        //ENGLISH
        else
        {
            qualityTXT.text = "Graphic Level";
            yAxisTXT.text = "Invert Y Axis";
            langueTXT.text = "Language";
            confirmer.text = "Apply";
            retour.text = "Back";
            UpdateQualityTXT();

            if (isYInverted) { yGUI.text = "Yes"; }
            else { yGUI.text = "No"; }

            credits.text = "Credits";
            newGame.text = "New Game";
            options.text = "Settings";
            quit.text = "Quit";
        }


        // Sets the language value shown on its row in that language's own name.
        if (isEnglish) { language.text = "English"; }
        else { language.text = "Français"; }
    }


}
