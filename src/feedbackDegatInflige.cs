/*
 * Short-lived GUITexture that destroys itself after lifeTime seconds. Each frame it recentres its
 * pixel inset on the inset position of the object named "Viseur".
 */
using UnityEngine;

public class feedbackDegatInflige : MonoBehaviour
{
    public GameObject viseur;
    public float lifeTime = 0.5f;

	// Use this for initialization
	void Start ()
	{
	    Destroy(gameObject, lifeTime);
	    // Find searches by name and only returns active objects.
	    viseur = GameObject.Find("Viseur");
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Subtracting half of this texture's own size centres it on Viseur's inset x and y, while
        // its width and height stay the same.
        gameObject.guiTexture.pixelInset = new Rect(viseur.transform.guiTexture.pixelInset.x - gameObject.transform.guiTexture.pixelInset.width / 2 + 0.5f, viseur.transform.guiTexture.pixelInset.y - gameObject.transform.guiTexture.pixelInset.height / 2 + 0.5f, gameObject.transform.guiTexture.pixelInset.width , gameObject.transform.guiTexture.pixelInset.height);
	  
	}
}
