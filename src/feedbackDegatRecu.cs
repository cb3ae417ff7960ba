/*
 * Flashes the four child GUI textures of its object: they start transparent, fade up past
 * maxOpacity, then fade back out, and the object destroys itself once they are fully transparent.
 */
using UnityEngine;

public class feedbackDegatRecu : MonoBehaviour
{

    public float fadeSpeed;
    [Range(0, 1)]
    public float maxOpacity;

    // Use this for initialization
    void Start()
    {
        // Child 0's colour with its alpha zeroed is copied to all four children, so they all share
        // its RGB.
        Color couleurNouvelle = gameObject.transform.GetChild(0).guiTexture.color;
        couleurNouvelle.a = 0;

        gameObject.transform.GetChild(0).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(1).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(2).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(3).guiTexture.color = couleurNouvelle;
    }

    // Update is called once per frame
    void Update()
    {
        Color couleurNouvelle = gameObject.transform.GetChild(0).guiTexture.color;
        // Time.deltaTime follows Time.timeScale. Example: fadeSpeed 2 and maxOpacity 0.5 give
        // about 0.25 s rising and 0.25 s falling.
        couleurNouvelle.a = gameObject.transform.GetChild(0).guiTexture.color.a + fadeSpeed * Time.deltaTime;

        gameObject.transform.GetChild(0).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(1).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(2).guiTexture.color = couleurNouvelle;
        gameObject.transform.GetChild(3).guiTexture.color = couleurNouvelle;

        // fadeSpeed must start positive. Once past maxOpacity it turns negative, so the flash then
        // fades out.
        if (gameObject.transform.GetChild(0).guiTexture.color.a > maxOpacity)
        {
            fadeSpeed = -Mathf.Abs(fadeSpeed);
        }
        // Checked after the flip, so the object is removed on the first frame its alpha drops
        // below zero.
        if (gameObject.transform.GetChild(0).guiTexture.color.a < 0)
        {
            Destroy(gameObject);
        }
    }
}
