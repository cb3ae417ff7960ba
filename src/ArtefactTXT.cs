/*
 * Fades a GUIText in while isFadeIn is set, holds it at full alpha for lifeTime seconds, then
 * fades it out, clears isFadeIn and resets lifeTime to 3.
 */
using UnityEngine;

public class ArtefactTXT : MonoBehaviour {
	
	public bool isFadeIn;
	public float fadeSpeed = 1f;
	public float lifeTime = 3f;
	
	void Start () {
	
	}
	
	void Update () {
		if(lifeTime < 0f && isFadeIn == true)
		{
			gameObject.guiText.color -= new Color(0f , 0f , 0f , fadeSpeed * Time.deltaTime);
			if(gameObject.guiText.color.a <= 0f)
			{
				isFadeIn = false;
				lifeTime = 3f;
			}
		}
		else
		{
			if(isFadeIn == true && gameObject.guiText.color.a < 1f)
			{
				gameObject.guiText.color += new Color(0f , 0f , 0f , fadeSpeed * Time.deltaTime);
			}
			else if(gameObject.guiText.color.a >= 1f)
			{
				// The countdown starts only once alpha reaches 1.
				lifeTime -= Time.deltaTime;
			}
		}
	}
}
