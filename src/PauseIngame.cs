/*
 * Runs the three-row pause menu. Each enable slides the GUI parent right while lerping the labels.
 * Stick input then moves the highlight with the same repeat-delay throttle as the options panel,
 * and A resumes, opens the options object or loads MainMenu. A fade-out instead locks input, shows
 * a loading screen and loads "Main" after a countdown.
 */
using UnityEngine;
using System.Linq;

public class PauseIngame : MonoBehaviour 
{	
	public int menuItem;
	public GameObject guiParent1;
	private float timer;
	public float timerTXTScroll = 0.2f;
	/// <summary>
	/// Only decremented, never reset, so the countdown runs once per instance.
	/// </summary>
	float _timerUntilLoadingGame = 3f;
	public GUIText continueTXT, settingsTXT, quitTXT;
	public GUITexture selector;
	public Color transparent;
	/// <summary>
	/// isChanging keeps fadeGUITXT running each frame; isFadeOut picks the direction, false for
	/// sliding in.
	/// </summary>
	public bool isChanging;
	public bool isFadeOut;
	public GameObject options, loadingScreen, credits;
	private MenuSounds _scriptSFXMenu;
	private bool _loadingGame = false;
	
	
	// Use this for initialization
	void Start () 
	{	
		UpdateGUI();
		_scriptSFXMenu = GameObject.FindGameObjectsWithTag("Audio").Where(go => go.GetComponent<MenuSounds>() != null).FirstOrDefault().GetComponent<MenuSounds>();
	}

	/// <summary>
	/// Called from the options panel's Awake; deactivating the parent also hides this menu and its
	/// children.
	/// </summary>
	public void DesactivateOption()
	{
		options.SetActive (false);
		
		// deactivation of the options gameobject of the pause gameobject
		this.transform.parent.gameObject.SetActive (false);
	}

	void OnEnable()
	{
		// Each activation restarts the slide-in from wherever guiParent1 is.
		isChanging = true;
		isFadeOut = false;
	}

	/// <summary>
	/// A fade-out step sets _loadingGame, so Update then stops reading input and loads "Main" after
	/// 3 seconds; the fade-in leaves the menu taking input.
	/// </summary>
	void fadeGUITXT()
	{
		if (isFadeOut) {
			_loadingGame = true;
			if(guiParent1.transform.position.x > -0.5f)
			{
				// Slides left at 0.4 units per second until x reaches -0.5, then shows the loading
				// screen.
				guiParent1.transform.position -= new Vector3(0.4f*Time.deltaTime,0,0);
				
				continueTXT.color = Color.Lerp(continueTXT.color, transparent, 2 * Time.deltaTime);
				settingsTXT.color = Color.Lerp(continueTXT.color, transparent, 2 * Time.deltaTime);
				quitTXT.color = Color.Lerp(continueTXT.color, transparent, 2 * Time.deltaTime);
				selector.color = Color.Lerp(continueTXT.color, transparent, 2 * Time.deltaTime);
				UpdateGUI();
			}
			else
			{
				isFadeOut = false;
				loadingScreen.SetActive(true);
			}
		} else {
			if(guiParent1.transform.position.x < 0)
			{
				// From -0.5, where the fade-out stops, x reaches 0 after 0.5 / 0.4 = 1.25 seconds;
				// then isChanging clears and isFadeOut is armed.
				guiParent1.transform.position += new Vector3(0.4f*Time.deltaTime,0,0);

				// Color components are in the 0..1 range: the lerp moves toward white.
				continueTXT.color = Color.Lerp(continueTXT.color, Color.white, 2 * Time.deltaTime);
				settingsTXT.color = Color.Lerp(continueTXT.color, Color.white, 2 * Time.deltaTime);
				quitTXT.color = Color.Lerp(continueTXT.color, Color.white, 2 * Time.deltaTime);
				selector.color = Color.Lerp(continueTXT.color, Color.white, 2 * Time.deltaTime);
				UpdateGUI();
			}
			else
			{
				isChanging = false;
				isFadeOut = true;
			}
		}
	}
	
	void UpdateGUI()
	{
		if(menuItem == 0)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 120,selector.pixelInset.width,selector.pixelInset.height);
			
			continueTXT.color = Color.white;
			continueTXT.fontSize = 35;
			
			settingsTXT.color = Color.gray;
			settingsTXT.fontSize = 30;
			
			quitTXT.color = Color.gray;
			quitTXT.fontSize = 30;
		}
		else if(menuItem == 1)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x,70,selector.pixelInset.width,selector.pixelInset.height);
			continueTXT.color = Color.gray;
			continueTXT.fontSize = 30;
			
			settingsTXT.color = Color.white;
			settingsTXT.fontSize = 35;
			
			quitTXT.color = Color.gray;
			quitTXT.fontSize = 30;
		}
		else if(menuItem == 2)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x,20,selector.pixelInset.width,selector.pixelInset.height);
			continueTXT.color = Color.gray;
			continueTXT.fontSize = 30;
			
			settingsTXT.color = Color.gray;
			settingsTXT.fontSize = 30;
			
			quitTXT.color = Color.white;
			quitTXT.fontSize = 35;
		}
	}

	void Update()
	{
		if (isChanging) {
			fadeGUITXT();
		}
		
		// The early return blocks all menu input during the countdown.
		if (_loadingGame)
		{
			_timerUntilLoadingGame -= Time.deltaTime;

			if (_timerUntilLoadingGame <= 0)
			{
				Application.LoadLevel("Main");
			}

			return;
		}

		timer += Time.deltaTime;
		if (timer > timerTXTScroll) {
			
			//Up
			if(Input.GetAxis("Vertical") < -0.4f)
			{
				// Rows 0..2 sit at y 120, 70 and 20, the same 50-pixel spacing as the options
				// panel.
				if(menuItem < 2)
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
		}
		
		//Confirmer
		if(Input.GetButtonDown("A"))
		{	
			if(menuItem == 0)
			{
				// A on row 0 calls ResetGamePause on the TimeManager instance; row 1 swaps this
				// menu for the options object.
				TimeManager.instance.ResetGamePause();
				_scriptSFXMenu.PlaySfxSelect();
			}
			else if(menuItem == 1)
			{
				_scriptSFXMenu.PlaySfxSelect();
				options.SetActive(true);
				this.gameObject.SetActive(false);
			}
			else if(menuItem == 2)
			{
				_scriptSFXMenu.PlaySfxSelect();
				// Row 2 leaves for the MainMenu scene directly, with no fade.
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
