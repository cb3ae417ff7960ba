using UnityEngine;

public class UpdateIcyShader : MonoBehaviour
{
    private Material _mat;
    /// <summary>
    /// Emission value read at Start; over one full transition the emission changes by this amount
    /// in total.
    /// </summary>
    private float _initialIntensity;
    private bool isInTransition = false;
    private float _timeTransition = 0f;
    private float _speedTransition = 1f;
    private float _timerTransition = 0f;

    public bool isActivate = true;

    private void Start()
    {
        _mat = gameObject.GetComponent<Renderer>().material;
        _mat.EnableKeyword("_EMISSION");

        _initialIntensity = _mat.GetFloat("_Emission");

        //si pas actif direct
        if (!isActivate)
        {
            _mat.SetFloat("_Emission", 0f);
            // Negated here so that the first ActivateTransition flips the speed back to positive
            // and fades the emission up from zero.
            _speedTransition = -_speedTransition;
        }
    }

    private void Update()
    {
        if (isInTransition)
            UpdateTransition();
    }

    public void ActivateTransition(float timer)
    {
        _timerTransition = timer;
        _timeTransition = _timerTransition;

        isInTransition = true;
        // Each call reverses the direction, so successive calls alternate between fading in and
        // fading out.
        _speedTransition = -_speedTransition;
    }

    private void UpdateTransition()
    {
        if (_timerTransition > 0f)
        {
            UpdateIntensity();

            _timerTransition -= Time.deltaTime;
        }
        else
            isInTransition = false;
    }

    private void UpdateIntensity()
    {
        // Per-frame step is initial intensity times deltaTime over the duration; with intensity 2,
        // duration 4 s and deltaTime 0.5, the step is 0.25.
        _mat.SetFloat("_Emission", _mat.GetFloat("_Emission") + _initialIntensity * _speedTransition / _timeTransition * Time.deltaTime);

        if (_mat.GetFloat("_Emission") < 0f)
            _mat.SetFloat("_Emission", 0f);
    }
}
