/*
 * Drives the main menu: vertical stick input moves a highlight over four text entries, and button
 * A acts on the highlighted one. Entry 0 starts the game by sliding the text group and, after a
 * fixed delay, loading the Main scene; entry 1 opens the options object, entry 2 the credits
 * object, and entry 3 quits. UpdateGUI redraws the highlight from menuItem, so it must run after
 * each change of that field.
 */
using UnityEngine;
using System.Linq;

public class Menu : MonoBehaviour
{
	/// <summary>
	/// Index of the highlighted entry, kept between 0 and 3 by Update.
	/// </summary>
	public int menuItem;
	public float timerTXTScroll = 0.2f; // time text scroll spd

	public GameObject guiParent1;
	public GUIText continueTXT; // ContinueGame
	public GUIText newGameTXT;  // Start New Game
	public GUIText settingsTXT;
	public GUIText quitTXT;

	float timer = 0.0F;

	public GUITexture selector;

	public Color transparent;

	public bool isChanging;
	public bool isFadeOut;

	public GameObject options;
	public GameObject loadingScreen;
	public GameObject credits;
	
	private MenuSounds		_scriptSFXMenu;
	
	private bool			_loadingGame;
	/// <summary>
	/// Seconds counted down once loading starts, before the Main scene is loaded.
	/// </summary>
	private float			_timerUntilLoadingGame = 3.0f;
	
	// Use this for initialization
	private void Start ()
	{
		UpdateGUI();
		
		_scriptSFXMenu = (from go in GameObject.FindGameObjectsWithTag("Audio") where go.GetComponent<MenuSounds>() != null select go).FirstOrDefault().GetComponent<MenuSounds>();
		// Options is updated while still active, then hidden until entry 1 is chosen.
		options.GetComponent<Options>().UpdateLanguage();
		options.SetActive(false);
	}
	
	private void OnEnabled ()
	{
		isChanging = true;
		isFadeOut = false;
	}
	
	private void fadeGUITXT ()
	{
		// Set on every call, so once the slide starts Update stops reading menu input and counts
		// down to loading.
		_loadingGame = true;
	if (isFadeOut)
		{
			// Slides the group left at 0.4 units per second while fading text toward the
			// transparent colour until x reaches -0.5; then the loading screen is shown.
			if (guiParent1.transform.position.x > -0.5f)
			{
				guiParent1.transform.position -= new Vector3 (0.4f, 0, 0) * Time.deltaTime;
				continueTXT.color = Color.Lerp (continueTXT.color, transparent, 2f * Time.deltaTime);
				newGameTXT.color = Color.Lerp (continueTXT.color, transparent, 2f * Time.deltaTime);
				settingsTXT.color = Color.Lerp (continueTXT.color, transparent, 2f * Time.deltaTime);
				quitTXT.color = Color.Lerp (continueTXT.color, transparent, 2f * Time.deltaTime);
				selector.color = Color.Lerp (continueTXT.color, transparent, 2f * Time.deltaTime);
				UpdateGUI();
			}
			else
			{
				isFadeOut = false;
				loadingScreen.SetActive(true);
			}
		}
		else
		{
			// Otherwise slides right toward x = 0 while fading toward white; on arrival isChanging
			// ends and the next slide will be a fade-out.
			if (guiParent1.transform.position.x < 0f)
			{
				guiParent1.transform.position += new Vector3 (0.4f, 0, 0) * Time.deltaTime;
				continueTXT.color = Color.Lerp (continueTXT.color, Color.white, 2f * Time.deltaTime);
				newGameTXT.color = Color.Lerp (continueTXT.color, Color.white, 2f * Time.deltaTime);
				settingsTXT.color = Color.Lerp (continueTXT.color, Color.white, 2f * Time.deltaTime);
				quitTXT.color = Color.Lerp (continueTXT.color, Color.white, 2f * Time.deltaTime);
				selector.color = Color.Lerp (continueTXT.color, Color.white, 2f * Time.deltaTime);
				UpdateGUI();
			}
			else
			{
				isChanging = false;
				isFadeOut = true;
			}
		}
	}
	
	private void UpdateGUI ()
	{
		if(menuItem == 0)
		{
			// Selector rows sit 50 pixels apart: 170, 120, 70 and 20 for entries 0 to 3; the
			// highlighted entry is white at size 35, the rest gray at 30.
			selector.pixelInset = new Rect(selector.pixelInset.x, 170, selector.pixelInset.width, selector.pixelInset.height);
			
			continueTXT.color = Color.white;
			continueTXT.fontSize = 35;		

			newGameTXT.color = Color.gray;
			newGameTXT.fontSize = 30;

			settingsTXT.color = Color.gray;
			settingsTXT.fontSize = 30;

			quitTXT.color = Color.gray;
			quitTXT.fontSize = 30;
		}
		else if(menuItem == 1)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 120, selector.pixelInset.width, selector.pixelInset.height);
			
			continueTXT.color = Color.gray;
			continueTXT.fontSize = 30;		

			newGameTXT.color = Color.white;
			newGameTXT.fontSize = 35;

			settingsTXT.color = Color.gray;
			settingsTXT.fontSize = 30;

			quitTXT.color = Color.gray;
			quitTXT.fontSize = 30;
		}
		else if(menuItem == 2)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 70, selector.pixelInset.width, selector.pixelInset.height);
			
			continueTXT.color = Color.gray;
			continueTXT.fontSize = 30;		

			newGameTXT.color = Color.gray;
			newGameTXT.fontSize = 30;

			settingsTXT.color = Color.white;
			settingsTXT.fontSize = 35;

			quitTXT.color = Color.gray;
			quitTXT.fontSize = 30;
		}
		else if(menuItem == 3)
		{
			selector.pixelInset = new Rect(selector.pixelInset.x, 20, selector.pixelInset.width, selector.pixelInset.height);
			
			// gui
			continueTXT.color = Color.gray;
			continueTXT.fontSize = 30;		

			newGameTXT.color = Color.gray;
			newGameTXT.fontSize = 30;

			settingsTXT.color = Color.gray;
			settingsTXT.fontSize = 30;

			quitTXT.color = Color.white;
			quitTXT.fontSize = 35;
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (isChanging)
		{
			fadeGUITXT();
		}
		
		if (_loadingGame)
		{
			_timerUntilLoadingGame -= Time.deltaTime;
			
			if (_timerUntilLoadingGame <= 0)
			{
				Application.LoadLevel("Main");
			}
			// Returning here ignores all menu input while loading.
			return;
		}
		timer += Time.deltaTime;

		// Input repeats at most once per timerTXTScroll seconds, and the stick must pass 0.4
		// either way; the timer resets even at the first or last entry, e.g. holding down at entry
		// 3 still waits 0.2 s between checks.
		if(timer > timerTXTScroll)
		{
			if(Input.GetAxis("Vertical") < -0.4f)
			{
				if(menuItem < 3)
				{
					menuItem++;
					_scriptSFXMenu.PlaySfxHighlight();
				}
				
				UpdateGUI();
				
				timer = 0;
			}
			else if(Input.GetAxis("Vertical") > 0.4f)
			{
				if(menuItem > 0)
				{
					menuItem--;
					_scriptSFXMenu.PlaySfxHighlight();
				}
				
				UpdateGUI();
	
				timer = 0;
			}
		}
		
		if(Input.GetButtonDown("A"))
		{
			if(menuItem == 0)
			{
				_scriptSFXMenu.PlaySfxGameStart();
				isChanging = true;
			}
			else if(menuItem == 1)
			{			
				_scriptSFXMenu.PlaySfxSelect();
				options.SetActive(true);
				gameObject.SetActive(false);
			}
			else if(menuItem == 2)
			{			
				_scriptSFXMenu.PlaySfxSelect();
				credits.SetActive(true);
				gameObject.SetActive(false);
			}
			else if(menuItem == 3)
			{	
				_scriptSFXMenu.PlaySfxSelect();
				Application.Quit();
			}
		}
	}
}
