/*
 * Runs a gamepad-driven settings panel. Update throttles stick input with a repeat timer, moves a
 * highlighted row and changes that row's value: graphics level, master volume, Y-axis inversion or
 * language. UpdateGUI redraws the highlight and always ends in UpdateLanguage, which relabels
 * everything and swaps localized images in the dialogue, objective and pop-up holders. Volume
 * takes effect at once; A applies the rest and B returns to the main object.
 */
using UnityEngine;
using System.Linq;

public class OptionsInGame : MonoBehaviour {

	/// <summary>
	/// Highlighted row: 0 quality, 1 volume, 2 Y axis, 3 language, 4 credits. UpdateGUI puts the
	/// selector at y 220 down to 20 in 50-pixel steps.
	/// </summary>
	public int menuItem;
	private float timer;
	public float timerTXTScroll = 0.2f, volume = 100;
	public GUIText qualityTXT, qualityItemTXT, volumeTXT, yAxisTXT, langueTXT, creditsTXT;
	public GUITexture selector;

	//Options
	public string[] qualities;
	/// <summary>
	/// Graphics level offset, kept within -2..2 by the stick handlers. UpdateQualityTXT indexes its
	/// labels with this value plus 2, and ApplyChange selects quality level qualitiesNumber + 3.
	/// </summary>
	public int qualitiesNumber;
	public GUIText qualityITEM;

	//Volume
	public GUITexture selectorVolume, bgVolume;
	public Texture selectorVolumeOn, selectorVolumeOff, bgVolumeOn, bgVolumeOff;
	private float _speedVolume = 1;

	//YAxis
	public bool isYInverted;
	public GUIText yGUI;
	public Texture yesTEXTOn,noTEXTOn, yesTEXTOff,noTEXTOff;

	//Language (And Dials)
	public bool isEnglish;
	public GUIText language;


	//Back
	public GameObject main;

	//Confirm
	public GUIText confirmer;

	//Back
	public GUIText retour;
	
	public string[] qualityLvlEN;
	public string[] qualityLvlFR;

	public GUIText newGame, options, credits, quit, controls;
	public Texture2D gamepadFR, gamepadEN;
	public GUITexture gamepadTextureMainMenu;
	public Texture2D[] dialsEN;
	public Texture2D[] dialsFR;
	public Texture2D[] introEN;
	public Texture2D[] introFR;
	public Texture2D[] popupEN;
	public Texture2D[] popupFR;
	public Texture2D[] objectifsEN;
	public Texture2D[] objectifsFR;
	public DialoguesHolder scriptDialHolder;
	public ObjectifsImgHolder scriptObjectifHolder;
	public FTUEImgHolder scriptPopUp;

	public PauseIngame scriptPause = null;

	private MenuSounds _scriptSFXMenu;

	// Use this for initialization
	void Awake () {
		// Only the exact value "EN" selects English; anything else means French.
		if (PlayerPrefs.GetString("Language") == "EN")
		{
			isEnglish = true;
		}
		else
		{
			isEnglish = false;
		}
		// These run before the Y-axis preference is read, so their Yes/No text may not match it
		// until UpdateGUI below calls UpdateLanguage again.
		UpdateQualityTXT ();
		UpdateLanguage ();

		// Only the exact string "true" enables inversion; the camera receives it in Start.
		if (PlayerPrefs.GetString ("YAxis") == "true") {
			isYInverted = true;
		} else {
			isYInverted = false;
		}
		UpdateGUI ();
		
		// Takes the first "Audio"-tagged object that has a MenuSounds component. With none,
		// FirstOrDefault yields null and this line throws, so every sound call below relies on one
		// existing.
		_scriptSFXMenu = GameObject.FindGameObjectsWithTag("Audio").Where(go => go.GetComponent<MenuSounds>() != null).FirstOrDefault().GetComponent<MenuSounds>();

		// With setup done, the pause script hides its options object and the pause menu's parent,
		// so both start inactive.
		scriptPause.DesactivateOption ();
	}

	void Start()
	{
		if (PlayerPrefs.GetString ("YAxis") == "true") {
			// Start runs after every Awake and pushes the saved preference to the camera's static
			// instance.
			PFA_CamControl3.instance.isAxeYInvert = true;
			isYInverted = true;
		} else {
			PFA_CamControl3.instance.isAxeYInvert = false;
			isYInverted = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Stick moves count only after the repeat delay. Each accepted move resets the timer, so
		// holding the stick repeats roughly every 0.2 seconds.
		if (timer > timerTXTScroll) {
			//Up
			if(Input.GetAxis("Vertical") < -0.4f)
			{
				// A negative vertical value raises the index, moving the selector down; increments
				// stop at 3. At either limit the move still redraws and restarts the delay.
				if(menuItem <= 2)
				{
					menuItem = menuItem + 1;
					_scriptSFXMenu.PlaySfxHighlight();
				}
				UpdateGUI();
				timer = 0;
			}
			//Down
			else if(Input.GetAxis("Vertical") > 0.4f)
			{
				if(menuItem > 0)
				{
					menuItem = menuItem - 1;
					_scriptSFXMenu.PlaySfxHighlight();
				}
				UpdateGUI();
				timer = 0;
			}
			//Left
			else if(Input.GetAxis("Horizontal") < -0.4f)
			{
				// Left and right act alike: quality steps within -2..2, volume uses the
				// accelerating step, and the Y-axis and language rows just toggle their flag.
				if(menuItem == 0 && qualitiesNumber > -2)
				{
					_scriptSFXMenu.PlaySfxJauge();
					qualitiesNumber = qualitiesNumber - 1;
					UpdateQualityTXT();
				}
				else if(menuItem == 1 && volume > 0)
				{
					_scriptSFXMenu.PlaySfxJauge();
					// The step grows each repeat while the stick is held: 2, 3, 4, ... so from 100
					// it goes 98, 95, 91, and stops at 0.
					volume = Mathf.Max(volume - 2*_speedVolume, 0);
					_speedVolume = _speedVolume + 0.5f;
					UpdateVolume();
				}
				else if(menuItem == 2)
				{
					// Toggles change only the local flag and labels; the camera and PlayerPrefs
					// see them when A runs ApplyChange.
					isYInverted = !isYInverted;
					_scriptSFXMenu.PlaySfxJauge();
					UpdateLanguage();
				}
				else if(menuItem == 3)
				{
					_scriptSFXMenu.PlaySfxJauge();
					isEnglish = !isEnglish;
					UpdateLanguage();
					if(isEnglish)
					{
						language.text = "English";
					}
					else
					{
						language.text = "Français";
					}
				}
				UpdateGUI();
				timer = 0;
			}
			//Right
			else if(Input.GetAxis("Horizontal") > 0.4f)
			{
				if(menuItem == 0 && qualitiesNumber < 2)
				{
					_scriptSFXMenu.PlaySfxJauge();
					qualitiesNumber = qualitiesNumber + 1;
					UpdateQualityTXT();
				}
				else if(menuItem == 1 && volume < 100)
				{
					_scriptSFXMenu.PlaySfxJauge();
					// From 0 the volume rises 2, 5, 9 and is clamped at 100.
					volume = Mathf.Min(volume + 2*_speedVolume, 100);
					_speedVolume = _speedVolume + 0.5f;
					UpdateVolume();
				}
				else if(menuItem == 2)
				{
					isYInverted = !isYInverted;
					_scriptSFXMenu.PlaySfxJauge();
					UpdateLanguage();
				}
				else if(menuItem == 3)
				{
					_scriptSFXMenu.PlaySfxJauge();
					isEnglish = !isEnglish;
					UpdateLanguage();
					if(isEnglish)
					{
						language.text = "English";
					}
					else
					{
						language.text = "Français";
					}
				}
				UpdateGUI();
				timer = 0;
			}
			else
			{
				// Reached once the delay has passed with the stick centred, so releasing it
				// restarts volume acceleration at 2 per repeat.
				_speedVolume = 1;
			}
		}
		//Confirmer
		if(Input.GetButtonDown("A"))
		{
			_scriptSFXMenu.PlaySfxSelect();
			ApplyChange();
		}
		//Retour
		if(Input.GetButtonDown("B"))
		{
			_scriptSFXMenu.PlaySfxReturn();
			// B undoes nothing: unapplied values stay in the fields, and volume is already live.
			main.SetActive(true);
			this.gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// Maps qualitiesNumber -2..2 to quality levels 1..5, so 0 gives level 3 and level 0 is never
	/// chosen. The true argument also applies expensive changes such as anti-aliasing. Only Y
	/// inversion and language are written to PlayerPrefs.
	/// </summary>
	void ApplyChange()
	{
		//Qualité
		if(qualitiesNumber == -2)
		{
			QualitySettings.SetQualityLevel(1, true);
		}
		else if(qualitiesNumber == -1)
		{
			QualitySettings.SetQualityLevel(2, true);
		}
		else if(qualitiesNumber == 0)
		{
			QualitySettings.SetQualityLevel(3, true);
		}
		else if(qualitiesNumber == 1)
		{
			QualitySettings.SetQualityLevel(4, true);
		}
		else if(qualitiesNumber == 2)
		{
			QualitySettings.SetQualityLevel(5, true);
		}
		//YAxis
		if(isYInverted)
		{
			PlayerPrefs.SetString("YAxis", "true");
			PFA_CamControl3.instance.isAxeYInvert = true;
		}
		else
		{
			PlayerPrefs.SetString("YAxis", "false");
			PFA_CamControl3.instance.isAxeYInvert = false;
		}

		//Language
		if(isEnglish)
		{
			PlayerPrefs.SetString("Language", "EN");
		}
		else
		{
			PlayerPrefs.SetString("Language", "FR");
		}
	}

	/// <summary>
	/// The knob's x is 269 plus 1.25 pixels per point, so 0 sits at 269 and 100 at 394. Listener
	/// volume is the same value over 100, so 50 gives 0.5.
	/// </summary>
	void UpdateVolume()
	{
		selectorVolume.pixelInset = new Rect(263 + 6 + volume * 1.25f,selectorVolume.pixelInset.y, selectorVolume.pixelInset.width,selectorVolume.pixelInset.height);
		AudioListener.volume = volume / 100f;
	}

	/// <summary>
	/// Picks index qualitiesNumber + 2 from the English or French array, so each needs five
	/// entries. A value outside -2..2 leaves the text unchanged.
	/// </summary>
	void UpdateQualityTXT()
	{
		if(isEnglish)
		{
			if(qualitiesNumber == -2)
			{
				qualityItemTXT.text = qualityLvlEN[0];
			}
			else if(qualitiesNumber == -1)
			{
				qualityItemTXT.text = qualityLvlEN[1];
			}
			else if(qualitiesNumber == 0)
			{
				qualityItemTXT.text = qualityLvlEN[2];
			}
			else if(qualitiesNumber == 1)
			{
				qualityItemTXT.text = qualityLvlEN[3];
			}
			else if(qualitiesNumber == 2)
			{
				qualityItemTXT.text = qualityLvlEN[4];
			}
		}
		else
		{
			//Qualité
			if(qualitiesNumber == -2)
			{
				qualityItemTXT.text = qualityLvlFR[0];
			}
			else if(qualitiesNumber == -1)
			{
				qualityItemTXT.text = qualityLvlFR[1];
			}
			else if(qualitiesNumber == 0)
			{
				qualityItemTXT.text = qualityLvlFR[2];
			}
			else if(qualitiesNumber == 1)
			{
				qualityItemTXT.text = qualityLvlFR[3];
			}
			else if(qualitiesNumber == 2)
			{
				qualityItemTXT.text = qualityLvlFR[4];
			}
		}
	}

	/// <summary>
	/// Each branch shows its row white at size 35 and the rest gray at 30; only the volume row uses
	/// the on slider textures.
	/// </summary>
	void UpdateGUI()
	{
		if(menuItem == 0)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 220,selector.pixelInset.width, selector.pixelInset.height);

			qualityTXT.color = Color.white;
			qualityTXT.fontSize = 35;

			qualityITEM.color = Color.white;
			qualityITEM.fontSize = 35;
			
			selectorVolume.texture = selectorVolumeOff;
			bgVolume.texture = bgVolumeOff;
			volumeTXT.color = Color.gray;
			volumeTXT.fontSize = 30;
			
			yAxisTXT.color = Color.gray;
			yAxisTXT.fontSize = 30;
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}
			yGUI.color = Color.gray;
			yGUI.fontSize = 30;
			
			langueTXT.color = Color.gray;
			langueTXT.fontSize = 30;
			
			creditsTXT.color = Color.gray;
			creditsTXT.fontSize = 30;

			language.color = Color.gray;
			language.fontSize = 30;
		}
		else if(menuItem == 1)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x,170,selector.pixelInset.width,selector.pixelInset.height);
			qualityTXT.color = Color.gray;
			qualityTXT.fontSize = 30;

			qualityITEM.color = Color.gray;
			qualityITEM.fontSize = 30;
			
			volumeTXT.color = Color.white;
			volumeTXT.fontSize = 35;
			
			selectorVolume.texture = selectorVolumeOn;
			bgVolume.texture = bgVolumeOn;

			yAxisTXT.color = Color.gray;
			yAxisTXT.fontSize = 30;
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}
			yGUI.color = Color.gray;
			yGUI.fontSize = 30;
			
			langueTXT.color = Color.gray;
			langueTXT.fontSize = 30;
			language.color = Color.gray;
			language.fontSize = 30;
			
			creditsTXT.color = Color.gray;
			creditsTXT.fontSize = 30;
		}
		else if(menuItem == 2)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x,120,selector.pixelInset.width,selector.pixelInset.height);
			qualityTXT.color = Color.gray;
			qualityTXT.fontSize = 30;

			qualityITEM.color = Color.gray;
			qualityITEM.fontSize = 30;
			
			volumeTXT.color = Color.gray;
			volumeTXT.fontSize = 30;
			
			selectorVolume.texture = selectorVolumeOff;
			bgVolume.texture = bgVolumeOff;
			
			yAxisTXT.color = Color.white;
			yAxisTXT.fontSize = 35;
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}
			yGUI.color = Color.white;
			yGUI.fontSize = 35;
			
			langueTXT.color = Color.gray;
			langueTXT.fontSize = 30;

			language.color = Color.gray;
			language.fontSize = 30;
			
			creditsTXT.color = Color.gray;
			creditsTXT.fontSize = 30;
		}
		else if(menuItem == 3)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 70,selector.pixelInset.width,selector.pixelInset.height);
			qualityTXT.color = Color.gray;
			qualityTXT.fontSize = 30;

			qualityITEM.color = Color.gray;
			qualityITEM.fontSize = 30;
			
			selectorVolume.texture = selectorVolumeOff;
			bgVolume.texture = bgVolumeOff;
			volumeTXT.color = Color.gray;
			volumeTXT.fontSize = 30;
			
			yAxisTXT.color = Color.gray;
			yAxisTXT.fontSize = 30;
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}
			yGUI.color = Color.gray;
			yGUI.fontSize = 30;

			langueTXT.color = Color.white;
			langueTXT.fontSize = 35;

			language.color = Color.white;
			language.fontSize = 35;
			
			creditsTXT.color = Color.gray;
			creditsTXT.fontSize = 30;
		}
		else if(menuItem == 4)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 20,selector.pixelInset.width,selector.pixelInset.height);
			qualityTXT.color = Color.gray;
			qualityTXT.fontSize = 30;

			qualityITEM.color = Color.gray;
			qualityITEM.fontSize = 30;
			
			volumeTXT.color = Color.gray;
			volumeTXT.fontSize = 30;
			
			selectorVolume.texture = selectorVolumeOff;
			bgVolume.texture = bgVolumeOff;
			
			yAxisTXT.color = Color.gray;
			yAxisTXT.fontSize = 30;
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}
			yGUI.color = Color.gray;
			yGUI.fontSize = 30;
			
			langueTXT.color = Color.gray;
			langueTXT.fontSize = 30;

			language.color = Color.gray;
			language.fontSize = 30;
			
			creditsTXT.color = Color.white;
			creditsTXT.fontSize = 35;
		}
		// This call overwrites the French Oui/Non set above with Yes/No in English and keeps
		// labels and images in step with each redraw.
		UpdateLanguage ();
	}

	/// <summary>
	/// Called from Awake, from each toggle and from every UpdateGUI. It relabels text, refreshes
	/// the quality label, then refills the holders' image arrays and the gamepad picture.
	/// </summary>
	void UpdateLanguage()
	{
		if(!isEnglish)
		{
			qualityTXT.text = "Qualité";
			yAxisTXT.text = "Inverser l'axe Y";
			langueTXT.text = "Langue";
			confirmer.text = "Appliquer";
			retour.text = "Retour";

			UpdateQualityTXT();
			
			if(isYInverted)
			{
				yGUI.text = "Oui";
			}
			else
			{
				yGUI.text = "Non";
			}

			// When a credits label is assigned, only it is renamed; otherwise newGame gets the
			// resume wording.
			if(credits != null)
			{
				credits.text = "Credits";
			}
			else
			{
				newGame.text = "Reprendre";
			}
			options.text = "Options";
			quit.text = "Quitter";
			
		}
		else
		{
			qualityTXT.text = "Graphic Level";
			yAxisTXT.text = "Invert Y Axis";
			langueTXT.text = "Language";
			confirmer.text = "Apply";
			retour.text = "Back";

			UpdateQualityTXT();
			
			if(isYInverted)
			{
				yGUI.text = "Yes";
			}
			else
			{
				yGUI.text = "No";
			}

			if(credits != null)
			{
				credits.text = "Credits";
			}
			else
			{
				newGame.text = "Continue";
			}
			options.text = "Settings";
			quit.text = "Quit";
		}
		
		if(isEnglish)
		{
			language.text = "English";
		}
		else
		{
			language.text = "Français";
		}
		UpdateDialLang ();
		UpdateIntroLang ();
		UpdateObjectivesLang ();
		UpdatePopUpLang ();
		UpdateControllerPicture ();
	}

	/// <summary>
	/// Copies slot i of dialsEN or dialsFR into the holder's FTUEDialBox in place for every holder
	/// slot, so the source array must be at least as long. The three loaders below work the same
	/// way.
	/// </summary>
	void UpdateDialLang()
	{
		for (int i = 0; i < scriptDialHolder.FTUEDialBox.Length; i++) {
			
			if(isEnglish)
			{	
				scriptDialHolder.FTUEDialBox[i] = dialsEN[i];
			}
			else
			{
				scriptDialHolder.FTUEDialBox[i] = dialsFR[i];
			}
		}
	}

	void UpdateObjectivesLang()
	{
		for (int i = 0; i < scriptObjectifHolder.objectifs.Length; i++) {
		
			if(isEnglish)
			{	
				scriptObjectifHolder.objectifs[i] = objectifsEN[i];
			}
			else
			{
				scriptObjectifHolder.objectifs[i] = objectifsFR[i];
			}
		}
	}

	void UpdateIntroLang()
	{
		for (int i = 0; i < scriptDialHolder.IntroDialBox.Length; i++) {

			if(isEnglish)
			{	
				scriptDialHolder.IntroDialBox[i] = introEN[i];
			}
			else
			{
				scriptDialHolder.IntroDialBox[i] = introFR[i];
			}
		}
	}

	void UpdatePopUpLang()
	{
		for (int i = 0; i < scriptPopUp.tutoPopUps.Length; i++) {

			if(isEnglish)
			{	
				scriptPopUp.tutoPopUps[i] = popupEN[i];
			}
			else
			{
				scriptPopUp.tutoPopUps[i] = popupFR[i];
			}
		}
	}

	void UpdateControllerPicture()
	{
		if(isEnglish)
		{
			gamepadTextureMainMenu.texture = gamepadEN;
		}
		else
		{
			gamepadTextureMainMenu.texture = gamepadFR;
		}
	}
}
