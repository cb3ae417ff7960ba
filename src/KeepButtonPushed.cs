/*
 * Runs the timed hold on a crystal charge. The timer counts down timeToComplete in player delta
 * time while the circular textures step at even intervals. At zero, an empty crystal sets the
 * balance from the stick direction and starts a day/night transition only when the sky does not
 * already match. A full crystal adds its colour to the balance and always starts a transition.
 * Then the crystal warps, the light bombs refill, and this object destroys itself.
 */
using UnityEngine;

public class KeepButtonPushed : MonoBehaviour {

    public bool isDark;
    Cristal cristalRef;
    public float timeToComplete = 3f;
    float timer;
    public float frameRate;
    bool changeDone;

    #region HUD Textures
    public Texture[] btnAStates;
    public Texture[] circularTextures;
    public int textureCounter;
    #endregion
    #region Start
    void Start()
	{
        timer = timeToComplete;

        // Interval per texture. For example, 3 s with 12 textures steps every 0.25 s.
        frameRate = timeToComplete / circularTextures.Length;
        
        guiTexture.texture = null;
		
		InvokeRepeating("ChangeTexture", frameRate, frameRate ); 
        guiTexture.pixelInset = Cristal.instance.sizeGUI(guiTexture.pixelInset);
        // Moves the inset so the scaled texture is centred on its anchor point.
        guiTexture.pixelInset = new Rect(-(guiTexture.pixelInset.width / 2), -(guiTexture.pixelInset.height / 2), guiTexture.pixelInset.width, guiTexture.pixelInset.height);
	}	
    #endregion
    #region ChangeTexture // Anim de la jauge de charge
    void ChangeTexture()
    {
        // The counter is incremented before indexing. Once it passes the last texture, the last
        // one stays shown.
        textureCounter++;
        if (textureCounter < circularTextures.Length)
        {
            guiTexture.texture = circularTextures[textureCounter];
        }
    }
    #endregion
  
    #region Update
    void Update () 
    {
        timer -=  TimeManager.instance.playerDeltaTime;
        if (timer < 0)
        {
            if(Cristal.instance.isEmpty)
            {
                if (Input.GetAxis("Shot") < -0.05f)
                {
                    // A negative stick sets balance 1 and triggers a transition only from Day. A
                    // positive stick sets -1 and triggers only from Night.
                    Balance.instance.balance = 1;
                    if (GameAmbiance.instance.sky == GameAmbiance.skyStates.Day)
                    {
                        DNManager.instance.ActivateTransition();
                    }
                }
                else if (Input.GetAxis("Shot") > 0.05f)
                {
                    Balance.instance.balance = -1;
                    if (GameAmbiance.instance.sky == GameAmbiance.skyStates.Night)
                    {
                        DNManager.instance.ActivateTransition();
                    }
                }
            }
            else
            {
                Balance.instance.AddToBalance(Cristal.instance.isDark);
                DNManager.instance.ActivateTransition();
            }

            if(!changeDone)
            {
                // WarpCristal is started by name, so it reads the stick and balance as they are
                // after the changes above.
                Cristal.instance.StartCoroutine("WarpCristal");
                LightBombGauge.instance.RefillAll();
                changeDone = true;
            }
            Destroy(gameObject);
        }
    }
    #endregion

    #region OnGui
    void OnGUI()
    {
    }
    #endregion
}
