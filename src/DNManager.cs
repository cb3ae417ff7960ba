/*
 * Runs the day/night change. ActivateTransition starts a timed blend of
 * RenderSettings.ambientLight and the GlobalFog colour, and forwards the change to the day and
 * night LightManagers of the current area. Update advances the blend and flips _isDay once it
 * completes. TransitionToTheCaverne and ExitTheCaverne choose which area's managers later
 * transitions drive: the tutorial area, the caverne, or the area after it. The J key toggles a
 * free camera and freezes time.
 */
using UnityEngine;


public class DNManager : MonoBehaviour {
    public static DNManager instance;
    #region Color
    public Color _dayLight;
    public Color _nightLight;
    #endregion
    #region LightManager
    public LightManager _dayManager;
    public LightManager _nightManager;
    #endregion
    #region time transition
    /// <summary>
    /// Length of the blend in seconds. Update divides by it, so it must not be zero.
    /// </summary>
    public float _timerTransitionAmbiantLight = 1f;
    float _timerTransition = 0f;
    #endregion
    #region day and night bool
    bool _isDay = true;
    #endregion
	#region bool in transition
    public bool _isInTransition = false;
	#endregion
    #region changeFog
    public GameObject _mainCamera;
    GlobalFog _scriptGFog;
    public Color _colorFogDay;
    public Color _colorFogNight;
    #endregion

    /// <summary>
    /// True until TransitionToTheCaverne runs. After the caverne is left, transitions go to the LD3
    /// managers.
    /// </summary>
    bool _isInFTUE = true;


    #region Caverne
    public LightManager _dayCaverneManager;
    public LightManager _nightCaverneManager;
    public Color _dayCaverneLight;
    public Color _nightCaverneLight;
    bool _isInTheCaverne = false;
    public UpdateIcyShader icyShader;
    public float timerTransitionIcyShader =2f;
    #endregion
    #region bureau
    public LightManager _dayLD3Manager;
    public LightManager _nightLD3Manager;
	public AmplifyColorEffect scriptLutLight;
    #endregion
    #region SSAO/Lut
    SSAOEffect _scriptSSAO;
    AmplifyColorEffect _scriptAmplify;
    public Texture2D lutTextureLD3;
    #endregion

    public GameObject mainCamera;
    public GameObject freeCamera;
    bool _mainCameraDisable;

    #region Awake
    void Awake()
    {
        instance = this;
    }
    #endregion
    #region Start 
    void Start() 
    {
        _scriptGFog = _mainCamera.GetComponent<GlobalFog>();
        _scriptSSAO = _mainCamera.GetComponent<SSAOEffect>();
        _scriptAmplify = _mainCamera.GetComponent<AmplifyColorEffect>();

        // At startup only the caverne and LD3 day managers are triggered. The tutorial managers
        // are left as they are.
        _dayCaverneManager.ActivateTransition();
        _dayLD3Manager.ActivateTransition();
        RenderSettings.ambientLight = _dayLight;
	}
    #endregion
    #region Update
    void Update () {
        #region Switch isDay
        if (_isInTransition)
        {
            // The timer runs from 0 to 1 over the duration.
            _timerTransition += Time.deltaTime / _timerTransitionAmbiantLight;
            UpdateAmbiantLight();
            // For example, with a 1 s duration at 60 fps, each frame adds about 0.0167, so the
            // blend ends after about 60 frames. Color.Lerp clamps t, so the last call, slightly
            // past 1, gives the target colour.
            if (_timerTransition > 1)
            {
                _isDay = !_isDay;
                _isInTransition = false;
                _timerTransition = 0f;
            }
           
        }
        #endregion

        // At timeScale 0, Time.deltaTime is 0, so a transition in progress freezes until the main
        // camera is restored.
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (_mainCameraDisable)
            {
                mainCamera.SetActive(true);
                freeCamera.SetActive(false);
                _mainCameraDisable = false;
                TimeManager.instance.DisableFTUEEvent();
                Time.timeScale = 1;
                TimeManager.instance.StopCinematic();
            }
            else
            {
                mainCamera.SetActive(false);
                freeCamera.SetActive(true);
                _mainCameraDisable = true;
                TimeManager.instance.EnableFTUEEvent();
                Time.timeScale = 0;
                TimeManager.instance.DoCinematic();
            }
        }
	}
    #endregion

    #region ActivateTransition
    /// <summary>
    /// The timer is not reset here. A call during a transition sets the flag again but does not
    /// restart the blend, and _isDay still flips only once at its end.
    /// </summary>
    public void ActivateTransition()
    {
        GameAmbiance.instance.SetAmbiance(GameAmbiance.instance.sky);
        
        _isInTransition = true;
        VibrationManager.instance.StartCoroutine("AmbianceChangeVibration");
        if (icyShader != null)
        {
            icyShader.ActivateTransition(timerTransitionIcyShader);
        }
        // The caverne check comes first, so it wins over _isInFTUE. Both managers of the area are
        // triggered every time.
        if(_isInTheCaverne)
        {
            _dayCaverneManager.ActivateTransition();
            _nightCaverneManager.ActivateTransition();
        }
        else if(_isInFTUE)
        {
            _dayManager.ActivateTransition();
            _nightManager.ActivateTransition();           
        }
        else
        {
            _dayLD3Manager.ActivateTransition();
            _nightLD3Manager.ActivateTransition();
			
        }
    }
    #endregion
    #region UpdateAmbiantLight
    void UpdateAmbiantLight()
    {
        // _isDay holds the state at the start of the blend, so day means blending toward the night
        // colours.
        if(_isDay)
        {
            RenderSettings.ambientLight = Color.Lerp(_dayLight, _nightLight, _timerTransition);
            _scriptGFog.globalFogColor = Color.Lerp(_colorFogDay,_colorFogNight,_timerTransition);
        }
        else
        {
            RenderSettings.ambientLight = Color.Lerp(_nightLight, _dayLight, _timerTransition);
            _scriptGFog.globalFogColor = Color.Lerp(_colorFogNight, _colorFogDay, _timerTransition);

        }
    }
    #endregion

    void EnableSSAOScript()
    {
    }


    public void TransitionToTheCaverne()
    {
        _isInTheCaverne = true;
        // The area's light is handed over in the current phase only: the tutorial manager and the
        // caverne manager are both triggered.
        if (_isDay)
        {
            _dayManager.ActivateTransition();
            _dayCaverneManager.ActivateTransition();
            // Only the day branch triggers the icy shader, when the scene has one, as in
            // ActivateTransition.
            if (icyShader != null)
                icyShader.ActivateTransition(timerTransitionIcyShader);
        }
        else
        {
            _nightManager.ActivateTransition();
            _nightCaverneManager.ActivateTransition();
        }

        // Cleared last, so any later transition outside the caverne uses the LD3 managers.
        _isInFTUE = false;
    }

    public void ExitTheCaverne()
    {
        // As on entry, the caverne and LD3 managers of the current phase are both triggered.
        if (_isDay)
        {
            _dayCaverneManager.ActivateTransition();
            _dayLD3Manager.ActivateTransition();
        }
        else
        {
            _nightCaverneManager.ActivateTransition();
            _nightLD3Manager.ActivateTransition();
        }
        // Sets the fog to fixed values for the area after the caverne; transitions later change
        // only its colour.
        _scriptGFog.startDistance = 118.3f;
        _scriptGFog.globalDensity = 0.03f;
        _scriptGFog.heightScale = 949.9f;
        _scriptGFog.height = 94.3f;
        _isInTheCaverne = false;
    }
}
