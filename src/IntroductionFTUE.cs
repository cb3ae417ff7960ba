/*
 * Runs the opening cinematic as a coroutine started in Start. It hides the gauges and switches
 * TimeManager to cinematic mode. It then shows five timed dialogue boxes, alternating between two
 * voiced speakers. Finally it restores the gauges, deactivates this object, and starts the camera
 * path and ambient music. Update lets Keypad Enter jump straight to that end state while isPlaying
 * is true. With skipIntro set, the coroutine only clears inIntro and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class IntroductionFTUE : MonoBehaviour
{
	GameObject _dashGaugeBG;
    public static IntroductionFTUE instance;
    public bool readyForAnimation = false;
    public bool skipIntro = false;
    public PersoAnimManager _scriptArthya;

    void Awake()
    {
        instance = this;
    }
    public bool inIntro = true;
	void Start () {
        
		// GameObject.Find only returns active objects, so the gauge is cached here while active;
		// once hidden it could not be found again.
		_dashGaugeBG = GameObject.Find ("gauge_BG");  
        StartCoroutine("Introduction");
	}
    /// <summary>
    /// Gates the Enter skip so it works only while the dialogue sequence is running; clearing it
    /// afterward stops a second skip from starting the camera path again.
    /// </summary>
    private bool isPlaying;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter) && isPlaying)
        {
            readyForAnimation = true;
            DialoguesHolder.instance.Disable();
            // Cuts off any voice line still playing.
            DialogEimera.instance.audio.Stop();
            DialogMorrigan.instance.audio.Stop();
			_dashGaugeBG.SetActive(true);
        	// Deactivating this object stops the running Introduction coroutine, so the remaining
        	// dialogue steps never run; the rest of this block still runs in the current frame.
        	gameObject.SetActive(false);
			LightBombGauge.instance.gameObject.SetActive(true);

            PFA_CamControl3.instance.StartCoroutine("IntroCameraPath");
            MusicAmbient_Intro.instance.PlayAmbientMusicIntro();
            isPlaying = false;
        }
    }

    IEnumerator Introduction()
    {
        if (!skipIntro)
        {
            isPlaying = true;
            TimeManager.instance.playerTimeScale = 1;
            TimeManager.instance.otherTimeScale = 1;

            TimeManager.instance.DoCinematic();

			LightBombGauge.instance.gameObject.SetActive(false);
            _dashGaugeBG.SetActive(false);

            yield return new WaitForSeconds(2);

            DialoguesHolder.instance.Enable();
            // IntroDialBox is indexed 0 through 4 in order, so it needs at least five textures.
            DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.IntroDialBox [0];

            DialogEimera.instance.PlayDialEimera(0);


            yield return new WaitForSeconds(5.6f);
            DialoguesHolder.instance.Disable();

            yield return new WaitForSeconds(2);

            DialoguesHolder.instance.Enable();


            DialogMorrigan.instance.PlayDialMorrigan(0);
            DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.IntroDialBox [1];

            yield return new WaitForSeconds(8);
            DialoguesHolder.instance.Disable();

            yield return new WaitForSeconds(1);


            DialoguesHolder.instance.Enable();

            DialogEimera.instance.PlayDialEimera(1);
            DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.IntroDialBox [2];


            yield return new WaitForSeconds(5);


            DialoguesHolder.instance.Disable();
            yield return new WaitForSeconds(1.5f);

            DialoguesHolder.instance.Enable();

            DialogMorrigan.instance.PlayDialMorrigan(1);
            DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.IntroDialBox [3];
            yield return new WaitForSeconds(2);
            DialoguesHolder.instance.Disable();


            yield return new WaitForSeconds(0.5f);

            DialoguesHolder.instance.Enable();

            DialogEimera.instance.PlayDialEimera(2);
            DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.IntroDialBox [4];

            yield return new WaitForSeconds(2);
            DialoguesHolder.instance.Disable();

            readyForAnimation = true;
            _dashGaugeBG.SetActive(true);
            // No yield follows this point, so the remaining lines still run after the object is
            // deactivated.
            gameObject.SetActive(false);
			LightBombGauge.instance.gameObject.SetActive(true);

            PFA_CamControl3.instance.StartCoroutine("IntroCameraPath");
            MusicAmbient_Intro.instance.PlayAmbientMusicIntro();
            isPlaying = false;
        }

        else {
            // inIntro is set to false only in this branch.
            instance.inIntro = false;

            gameObject.SetActive(false);
        }
    }
}
