/*
 * Keeps a shared balance value (-1, 0 or 1 in the cases handled here) and fades two material
 * properties toward their limits over a timed transition. Each frame Update shows the statesFX
 * object for the current balance, then steps any running fade. AddToBalance flips the sign of a
 * nonzero balance and starts opposite dark and light fades, which share one countdown.
 */
using UnityEngine;

public class Balance : MonoBehaviour {
	public static Balance instance{ get; private set; }
	
	/// <summary>
	/// Index 0 is shown at balance -1 and index 1 at balance 1, so at least two entries are needed.
	/// </summary>
	public GameObject[] statesFX;

	public Material _matLight;
	public Material _matDark;
	private float _darkSpeedTransition = -1;
	private float _lightSpeedTransition = -1;
	/// <summary>
	/// Full length of the current fade, used as the divisor for each step while _timerTransition
	/// counts down.
	/// </summary>
	private float _timeTransition;
	private float _timerTransition;

	public bool inTransitionDark;
	public bool inTransitionLight;

	public int balance;
	

	// Use this for initialization
	void Start () {
		instance = this;
		_matLight.EnableKeyword("_EmissivePower");
		_matDark.EnableKeyword("_DARK");
		_matDark.SetFloat("_DARK", 0);
		_matLight.SetFloat("_EmissivePower", 0);
	}
	
	// Update is called once per frame
	void Update () {
		PlayStatesFX(balance);
		UpdateTransition();
	}

	void PlayStatesFX(float state) {
		if(state == 1) {
			statesFX[0].SetActive(false);
			statesFX[1].SetActive(true);
		}
		else if(state == -1) {
			statesFX[1].SetActive(false);
			statesFX[0].SetActive(true);
		}
		else if(state == 0) {
			statesFX[1].SetActive(false);
			statesFX[0].SetActive(false);

		}
	}

	public void AddToBalance(bool isDark) {
		// The FTUE step runs on every call past that state, even when the balance ends unchanged.
		if(FTUE.instance !=  null && FTUE.instance.ftueCurrentState >= 20) { //IF FTUE HAS BEEN PLAYED
			FTUE.instance.NextState();
		}

		// Example: balance -1 with isDark true becomes 1, dark rises toward 1 and light falls
		// toward 0 over 2 seconds; balance 0 matches neither branch and stays 0.
		if(isDark && balance<0) {
			balance = -balance;
			ActivateDarkFx(true,2);
			ActivateLightFx(false,2);
		} else if(!isDark && balance>0) {
			balance = -balance;
			ActivateDarkFx(false,2);
			ActivateLightFx(true,2);
		}
	}

	#region transition
	void UpdateTransition() {
		if(_timerTransition > 0) {
			if(inTransitionDark) {
				UpdateIntensityDark();
			}
			if(inTransitionLight) {
				UpdateIntensityLight();
			}
			_timerTransition -= Time.deltaTime;
		}
		else {
			if(inTransitionLight) {
				inTransitionLight = false;
			}
			if(inTransitionDark) {
				inTransitionDark = false;
			}
		}
	}

	public void ActivateDarkFx(bool isActivated, float timer) {
		inTransitionDark = true;
		_darkSpeedTransition = isActivated ? 1 : -1;
		_timerTransition = timer;
		_timeTransition = _timerTransition;
	}
	public void ActivateLightFx(bool isActivated,float timer) {
		inTransitionLight = true;
		_lightSpeedTransition = isActivated ? 1 : -1;
		_timerTransition = timer;
		_timeTransition = _timerTransition;
	}

	private void UpdateIntensityDark() {
		// Adds 1/_timeTransition per second, so 0 to 1 takes the whole duration: 2 seconds with a
		// 0.02 frame gives a 0.01 step, then it is clamped to [0, 1].
		_matDark.SetFloat("_DARK", _matDark.GetFloat("_DARK") +1 * _darkSpeedTransition / _timeTransition * Time.deltaTime);
		if(_matDark.GetFloat("_DARK") < 0)
			_matDark.SetFloat("_DARK", 0);
		else if(_matDark.GetFloat("_DARK") > 1)
			_matDark.SetFloat("_DARK", 1);
	}

	private void UpdateIntensityLight() {
		// Scaled by 2 so the 0 to 2 range is also covered in one duration, then clamped to [0, 2].
		_matLight.SetFloat("_EmissivePower", _matLight.GetFloat("_EmissivePower") + 2 * _lightSpeedTransition / _timeTransition * Time.deltaTime);
		if(_matLight.GetFloat("_EmissivePower") < 0)
			_matLight.SetFloat("_EmissivePower", 0);
		else if(_matLight.GetFloat("_EmissivePower") > 2)
			_matLight.SetFloat("_EmissivePower", 2);
	}

	#endregion
}
