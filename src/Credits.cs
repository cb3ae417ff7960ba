using UnityEngine;
using System.Linq;

public class Credits : MonoBehaviour
{	
	public GameObject		mainMenu;
	
	private MenuSounds		_scriptSFXMenu;

	public GameObject arthya;
	public GUITexture logo;
	
	// Use this for initialization
	private void Start ()
	{
		// script for SFX
		_scriptSFXMenu = (from go in GameObject.FindGameObjectsWithTag("Audio") where go.GetComponent<MenuSounds>() != null select go).FirstOrDefault().GetComponent<MenuSounds>();
	}
	
	// Activate the credits menu
	private void OnEnable ()
	{
		// Hidden while credits show and restored on return, so both must stay in step.
		arthya.SetActive(false);
		logo.enabled = false;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (Input.GetButtonDown("B"))
		{
			_scriptSFXMenu.PlaySfxReturn();
			arthya.SetActive(true);
			logo.enabled = true;
			mainMenu.SetActive(true);
			// Disabling this object stops Update, so B is handled once per visit.
			gameObject.SetActive(false);
		}
	}
}
