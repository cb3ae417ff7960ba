/*
 * Drives the tutorial as a singleton. Awake publishes instance. Start fills usedTextures with the
 * French set unless the saved language is EN, and finds the player. Update moves ftueCurrentState
 * from 0 to 1 when Balance reaches 1, and from 1 to 2 when it reaches -1, launching the dark and
 * light power coroutines. These slow time, show dialogue boxes and voice lines, then restore time
 * and objectives. Triggers start other coroutines by name, so those method names must match the
 * strings used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTUE : MonoBehaviour
{
	public static FTUE instance;
	
	public GameObject[] firstEnemy;
	public GameObject[] backUpBeginFTUE;
	public GameObject[] backUpEndFTUE;
	
	bool _backUpBeginFTUEDead = false;
	bool _checkIfFTUEEnemiesDead = false;
	
	//Etats du FTUE
	public int ftueCurrentState;
	public Texture2D[] FTUETexturesFR;
	public Texture2D[] FTUETexturesEN;
	
	public List<Texture2D> usedTextures;
	
	public GameObject cristal;
	
	GameObject player;
	
	bool hasDisplayedDarkInfos = false;
	
	int _indexObjectives = 0;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.GetString("Language") == "FR")
		{
			foreach(Texture2D t in FTUETexturesFR)
			{
				usedTextures.Add(t);
			}
		}
		else if(PlayerPrefs.GetString("Language") == "EN")
		{
			foreach(Texture2D t in FTUETexturesEN)
			{
				usedTextures.Add(t);
			}
		}
		else
		{
			foreach(Texture2D t in FTUETexturesFR)
			{
				usedTextures.Add(t);
			}
		}
		
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	public void NextState()
	{
		ftueCurrentState += 1;
	}
	
	void Update ()
	{
		// ftueCurrentState gates each transition, so each power tutorial fires once and dark must
		// come first: at state 0, a balance of -1 does nothing.
		if(Balance.instance.balance == 1 && ftueCurrentState == 0)
		{	
			ftueCurrentState += 1;
			StartCoroutine("FtueEnableDarkPowers");
		}
		else if(Balance.instance.balance==-1 && ftueCurrentState == 1)
		{	
			ftueCurrentState += 1;
			StartCoroutine("FtueEnableLightPowers");
		}

		// Once the dark tutorial has set _indexObjectives to 1 and both first enemies are
		// destroyed or inactive, the objective is hidden. Setting 2 stops this from repeating.
		if((firstEnemy[0] == null || !firstEnemy[0].activeSelf) && (firstEnemy[1] == null || !firstEnemy[1].activeSelf) && _indexObjectives == 1)
		{
			ObjectifsImgHolder.instance.Disable();
			_indexObjectives = 2;
		}
	}
	
	IEnumerator NextObjectif(int index)
	{
		yield return new WaitForSeconds(1.0f);
		ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[index];
		ObjectifsImgHolder.instance.Enable();		
	}

	public void FtueEnableDashMessage()
	{
		FTUEImgHolder.instance.Enable();
		FTUEImgHolder.instance.myGUITexture.texture = FTUEImgHolder.instance.tutoPopUps[0];
	}

	public void FtueDisableDashMessage()
	{
		FTUEImgHolder.instance.Disable();
	}

	IEnumerator FtueEnableDarkPowers()
	{
		// This is set first so that Update can hide the objective once the first enemies are gone.
		_indexObjectives = 1;
		TimeManager.instance.DoFTUEBulletTime(0 , 0 , 0.5f);

		ObjectifsImgHolder.instance.Disable();
		FTUEImgHolder.instance.Disable();
		yield return new WaitForSeconds(0.75f);


		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[2];
		DialoguesHolder.instance.Enable();
		DialogMorrigan.instance.PlayDialMorrigan(5);
		yield return new WaitForSeconds(4.5f);

		DialogMorrigan.instance.PlayDialMorrigan(6);
		TimeManager.instance.StopBulletTime();
		yield return new WaitForSeconds(4.0f);
		DialoguesHolder.instance.Disable();

		ObjectifsImgHolder.instance.Enable();
		ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[1];
	}
	
	IEnumerator FtueEnableLightPowers()
	{	
		TimeManager.instance.DoFTUEBulletTime(0 , 0 , 0.5f);
		ObjectifsImgHolder.instance.Disable();
		FTUEImgHolder.instance.Disable();
		yield return new WaitForSeconds(0.75f);


		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[4];
		DialoguesHolder.instance.Enable();
		DialogEimera.instance.PlayDialEimera(5);
		yield return new WaitForSeconds(4.0f);

		DialoguesHolder.instance.Disable();
		TimeManager.instance.StopBulletTime();
	}
	
	/// <summary>
	/// param.x == 0 plays Eimera's explanation first, about 6.2 s of waits. param.y == 0 then
	/// starts the dark-wall stun event. FTUETrigger passes (0,0), (1,0) or (0,1).
	/// </summary>
	IEnumerator DarkWallInfos(Vector2 param)
	{
		TimeManager.instance.EnableFTUEEvent();

		if(param.x == 0)
		{
			DialoguesHolder.instance.Enable();
			DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[3];
			DialogEimera.instance.PlayDialEimera(3);
			yield return new WaitForSeconds(2.0f);

			DialogEimera.instance.PlayDialEimera(4);
			yield return new WaitForSeconds(3.0f);

			ObjectifsImgHolder.instance.Enable();
			ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[3];

			yield return new WaitForSeconds(1.0f);

			DialoguesHolder.instance.Disable();
			TimeManager.instance.DisableFTUEEvent();
			yield return new WaitForSeconds(0.2f);
		}

		if(param.y == 0)
		{
			StartFTUEEventDarkWall();
		}
	}

	/// <summary>
	/// Shows GUI textures 14 and 15 with the stun arrow and leaves completion to FTUEGUI's
	/// EndLightBomb coroutine.
	/// </summary>
	void StartFTUEEventDarkWall()
	{
		TimeManager.instance.DoFTUEBulletTime(1f , 0 , 1.0f);
		FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[14];
		FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[15];
		FTUEGUI.instance.Enable();
		
		FTUEArrow.instance.ShowStun();
		FTUEGUI.instance.StartCoroutine("EndLightBomb");

		TimeManager.instance.StopBulletTime();
	}
	
	/// <summary>
	/// After one second, it calls UpdateState("attack") on the IACac of the back-up in the same
	/// slot as each destroyed first enemy, then sets _checkIfFTUEEnemiesDead.
	/// </summary>
	IEnumerator UpdateBackUpBeginFTUE()
	{
		yield return new	WaitForSeconds(1);
		
		if(firstEnemy[0] == null)
		{
			backUpBeginFTUE[0].GetComponent<IACac>().UpdateState("attack");
		}
		if(firstEnemy[1] == null)
		{
			backUpBeginFTUE[1].GetComponent<IACac>().UpdateState("attack");
		}
		
		_checkIfFTUEEnemiesDead = true;
	}
	
	void FtueEnableWallDial()
	{
		PFA_CamControl3.instance.StartCoroutine("WallDarkInfos");
	}
	
	/// <summary>
	/// Plays about 16 s of alternating Morrigan and Eimera lines with dialogue boxes 5 to 7 and
	/// objective 5, then ends by setting ftueCurrentState to 99.
	/// </summary>
	IEnumerator FtueGoBackToNeutral()
	{
		DialogMorrigan.instance.PlayDialMorrigan(7);
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[5];
		DialoguesHolder.instance.Enable();
		yield return new WaitForSeconds(4.0f);
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[6];
		DialogEimera.instance.PlayDialEimera(6);
		
		yield return new WaitForSeconds(1.5f);	
		DialogEimera.instance.PlayDialEimera(7);

		yield return new WaitForSeconds(5.5f);
		DialogEimera.instance.PlayDialEimera(8);
		
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[7];
		ObjectifsImgHolder.instance.Enable();
		ObjectifsImgHolder.instance.myGUITexture.texture = ObjectifsImgHolder.instance.objectifs[5];
		yield return new WaitForSeconds(5.0f);

		DialoguesHolder.instance.Disable();
		ftueCurrentState = 99;
	}
	
	IEnumerator FtueBackUpEndSetup()
	{
		// Activates both end back-ups; UpdateBackUpEndFTUE orders them to attack a second later,
		// the first as IACac and the second as IADistance.
		backUpEndFTUE[0].SetActive(true);
		backUpEndFTUE[1].SetActive(true);
		
		StartCoroutine("UpdateBackUpEndFTUE");
		
		return null;
	}	
	
	IEnumerator UpdateBackUpEndFTUE()
	{
		yield return new WaitForSeconds(1);
		
		backUpEndFTUE[0].GetComponent<IACac>().UpdateState("attack");
		backUpEndFTUE[1].GetComponent<IADistance>().UpdateState("attack");
	}
	
	IEnumerator DisplayDarkWallCaverneMessage()
	{
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[4];
		DialoguesHolder.instance.Enable();
		
		// Yielding the started coroutine makes this one wait until A is held; both GUI holders are
		// then hidden.
		yield return StartCoroutine("WaitForUserInput" , true);
	}
	
	IEnumerator DisplayLongDashCaverneMessage()
	{
		
		DialoguesHolder.instance.myGUITexture.texture = DialoguesHolder.instance.FTUEDialBox[3];
		DialoguesHolder.instance.Enable();

		yield return StartCoroutine("WaitForUserInput" , true);
	}
	
	IEnumerator CheckFTUEState()
	{
		yield return 0;
	}
	
	/// <summary>
	/// Advances the state after one second, then shows usedTextures[textureID], so textureID must
	/// lie within the chosen language's set.
	/// </summary>
	IEnumerator DisplayTimed(int textureID)
	{
		yield return new WaitForSeconds(1);

		NextState();

		FTUEImgHolder.instance.myGUITexture.texture = usedTextures[textureID];
		FTUEImgHolder.instance.Enable();		
		StartCoroutine("CheckFTUEState");
	}

	IEnumerator HideAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		FTUEImgHolder.instance.Disable();
	}

	IEnumerator WaitForUserInput(bool disableGUI)
	{
		// Polls every frame. GetButton is true while the button is held, so a press already held
		// when this starts ends it without waiting a frame.
		while(!Input.GetButton("A"))
		{
			yield return 0;
		}

		if(disableGUI)
		{
			FTUEImgHolder.instance.Disable();
			DialoguesHolder.instance.Disable();
		}
	}
}
