/*
 * Lets the player pick up objects named Collectible by pressing A inside their trigger. Each
 * pickup is counted against the Artefact-tagged total, and the tally is shown with a fade-in. The
 * prompt uses the French texture unless the saved language is EN.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
	public GUITexture pressA;
	public int artefactObtained;
	int numberOfArtefact;
	
	public GUIText artefactUnlock;
	public Texture2D pressATextFR;
	
	void Start ()
	{
		// This is counted once at Start, so the total stays fixed as collectibles are destroyed.
		numberOfArtefact = GameObject.FindGameObjectsWithTag("Artefact").Length;
		
		if(PlayerPrefs.GetString("Language") != "EN")
		{
			pressA.texture = pressATextFR;
		}
	}
	
	void Update ()
	{
		
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(other.collider.name == "Collectible")
		{
			pressA.gameObject.SetActive(true);
			if(Input.GetButtonDown("A"))
			{
				Destroy(other.gameObject);
				artefactObtained ++;
				artefactUnlock.text = "Artefacts : " + artefactObtained.ToString() + " / " + numberOfArtefact.ToString();
				pressA.gameObject.SetActive(false);
				artefactUnlock.GetComponent<ArtefactTXT>().isFadeIn = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		pressA.gameObject.SetActive(false);
	}
}
