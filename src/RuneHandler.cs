/*
 * Fades the rune's material in and out through its alpha, keeping the RGB read from the material
 * in Start. DoRuneFade raises alpha, then chains into RuneOff, which lowers it and clears running.
 * Update calls ResetRune to snap alpha back to zero whenever no fade is running but alpha is still
 * above zero.
 */
using UnityEngine;
using System.Collections;

public class RuneHandler : MonoBehaviour 
{

    public static RuneHandler instance;

    Color runeColor;

    float alpha;

    bool running;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        runeColor = renderer.material.color;
        renderer.material.color = new Color(runeColor.r, runeColor.g, runeColor.b, alpha);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!running && alpha > 0)
        {
            StopAllCoroutines();
            ResetRune();
        }
    }

    IEnumerator DoRuneFade()
    {

        running = true;

        // At 5 per second, alpha climbs from 0 to 1.5 in about 0.3 s, then RuneOff takes about 0.4
        // s to drop it to -0.5.
        while (alpha < 1.5)
        {
            alpha += Time.deltaTime * 5;
            renderer.material.color = new Color(runeColor.r, runeColor.g, runeColor.b, alpha);
            yield return 0;
        }

        StartCoroutine("RuneOff");
    }

    IEnumerator RuneOff()
    {
        while (alpha > -0.5f)
        {
            alpha -= Time.deltaTime * 5;
            renderer.material.color = new Color(runeColor.r, runeColor.g, runeColor.b, alpha);
            yield return 0;
        }
        running = false;
    }

    public void ResetRune()
    {

        alpha = 0;
        renderer.material.color = new Color(runeColor.r, runeColor.g, runeColor.b, alpha);
    }
}
