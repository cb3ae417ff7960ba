/*
 * Maintains a 0–100 power gauge drawn as two GUITextures, visible only once the FTUE state exceeds
 * 9. Each visible frame it sizes the bar from hp, clamps hp, refills it up to limitValueForRefill
 * on player time, and shows a button prompt when the gauge is full. Releasing B while full starts
 * TimeManager's bullet time and DecreaseAmount. DecreaseAmount drains hp over bulletTimeDuration
 * and blocks refill through inSuperPouvoir.
 */
using UnityEngine;
using System.Collections;

public class SuperPouvoirGauje : MonoBehaviour {
	public static SuperPouvoirGauje instance;

	public float hp = 100.0f;
	public GUITexture hpGauje;
	public GUITexture hpGaujeBackground;

	public float hpGaujeBasicSize;
	public float hpGaujeBgBasicSize;

	public bool gaujeCharged = false;
	public float bulletTimeDuration;

	public GameObject btnB;
	private GameObject btnBInstance;

	public float dashCost;
	public float lightBombCost;

	public bool inSuperPouvoir = false;
	/// <summary>
	/// The instance is assigned in Start rather than Awake.
	/// </summary>
	void Start () {
	
		instance = this;
		// These widths correspond to 100 hp; the bar width is hp * base / 100, so hp 40 with a
		// 300-pixel base draws 120 pixels.
		hpGaujeBasicSize = hpGauje.pixelInset.width;
		hpGaujeBgBasicSize = hpGaujeBackground.pixelInset.width;
	}

	[Tooltip("Valeur max jusqu'ou la jauge se recharge toute seule")]
	public float limitValueForRefill;
	public float refillSpeed;

	void Update () {
		if(FTUE.instance!= null && FTUE.instance.ftueCurrentState > 9)
		{
			guiTexture.enabled = true;
			transform.FindChild("SpuerPouvoir").GetComponent<GUITexture>().enabled= true;

			hpGauje.pixelInset = new Rect(-Screen.width/3, Screen.height - (0.980f * Screen.height), hp * (hpGaujeBasicSize/100), hpGauje.guiTexture.pixelInset.height);
			hpGaujeBackground.pixelInset = new Rect(-Screen.width/3, Screen.height - (0.982f * Screen.height) , hpGaujeBgBasicSize , hpGaujeBackground.guiTexture.pixelInset.height);

			if(hp>=100.0f)
			{
				hp =100;
				gaujeCharged = true;
			}
			else if(hp<=0)
			{
				
				hp = 0;
				gaujeCharged = false;
			}
			else
				gaujeCharged = false;
			
			// Automatic refill stops at limitValueForRefill, so charging above it depends on
			// AddPower.
			if(hp < limitValueForRefill && !inSuperPouvoir)//On considère que c'est en premier dans l'ordre du déroulement du jeu
			{
				hp += refillSpeed * TimeManager.instance.playerDeltaTime;
			}
			
			
			if(gaujeCharged)
			{
				if(btnBInstance == null)
				{
					btnBInstance = Instantiate(btnB, Vector3.zero, Quaternion.identity) as GameObject;
					// The prompt's size is scaled once, when it is spawned.
					btnBInstance.guiTexture.pixelInset = sizeGUI(btnBInstance.guiTexture.pixelInset);
				}
			}
			else
			{
				// The prompt disappears as soon as hp falls below 100.
				if(btnBInstance != null)
					Destroy(btnBInstance);
			}
			
			if(Input.GetButtonUp("B") && gaujeCharged)
			{

				TimeManager.instance.StartCoroutine("DoBulletTime",bulletTimeDuration);
				// Drain speed is fixed at the start from the current hp; 100 hp over a 5-second
				// duration drains 20 per second of Time.deltaTime, while refill uses TimeManager's
				// playerDeltaTime. Update's clamp snaps any overshoot below 0 back to 0.
				StartCoroutine("DecreaseAmount",0);
			}
		}
		else
		{
			guiTexture.enabled = false;
			transform.FindChild("SpuerPouvoir").GetComponent<GUITexture>().enabled= false;
		}
	}

	private IEnumerator DecreaseAmount(float limitValue)
	{
		float decreaseSpeed = hp/bulletTimeDuration;
		inSuperPouvoir = true;
		while(hp > limitValue)
		{
			hp -=decreaseSpeed* Time.deltaTime;
			yield return null;
		}
		inSuperPouvoir = false;
	}

	public void AddPower(float amount)
	{
		hp += amount;
	}
	public void RemovePower(float amount)
	{
		hp -= amount;
	}

	public Rect sizeGUI(Rect originalRect)
	{
		// Scales width and height relative to a 1080-pixel-wide reference; a 1920-wide screen
		// gives about 1.78. The x and y of the rect are left unchanged.
		float Ratio = Screen.width/1080.0F;
		originalRect.width*=Ratio;
		originalRect.height*=Ratio;

		return (originalRect);
	}
}
