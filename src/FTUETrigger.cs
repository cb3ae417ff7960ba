/*
 * Tutorial trigger volume. When the Player-tagged object enters, the switch on ftueStateCondition
 * runs one tutorial step: dash or light-bomb prompts, hiding them, the dark-wall sequence, or the
 * return-to-neutral dialogue. Most cases destroy the trigger, so they fire once.
 */
using UnityEngine;

public class FTUETrigger : MonoBehaviour
{
	public int ftueStateCondition;
	public bool customTrigger = false;
	public int overrideStateCondition;
	public int overrideState;

	bool playEimeraOnWallDark = true;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			FtueEffect();
		}
	}

	void FtueEffect()
	{
		// A condition of 99 turns the trigger off.
		if(ftueStateCondition == 99)
			return;
		
		switch(ftueStateCondition)
		{
			case 0:
				FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[0];
				FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[1];
				FTUEGUI.instance.Enable();
				
				FTUEArrow.instance.ShowDash();
				FTUEGUI.instance.StartCoroutine("WaitForDashInput");
				TimeManager.instance.EnableFTUEEvent();

				Destroy(gameObject);
				break;
			
			case 1:
				FTUEGUI.instance.Disable();
				FTUEArrow.instance.HideArrow();
				Destroy(gameObject);
				break;
			
			case 2:
				FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[2];
				FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[3];
				FTUEGUI.instance.Enable();

				FTUEGUI.instance.StartCoroutine("WaitForLightBombInput");
				TimeManager.instance.DoFTUEBulletTime(0.1f , 0.005f , 0.5f);
				Destroy(gameObject);
				break;
			
			case 3:
				// Acts only after both first enemies are inactive. At balance -1, it plays
				// DarkWallInfos including the stun event and is destroyed, skipping Eimera's lines
				// if they already played here. Otherwise Eimera's lines play once, and the trigger
				// stays for a later entry.
				if(!FTUE.instance.firstEnemy[0].activeSelf && !FTUE.instance.firstEnemy[1].activeSelf)
				{
					if(Balance.instance.balance==-1)
					{
						if(playEimeraOnWallDark)
						{
							FTUE.instance.StartCoroutine("DarkWallInfos" , new Vector2(0 , 0));

							Destroy(gameObject);
						}
						else
						{
							FTUE.instance.StartCoroutine("DarkWallInfos" , new Vector2(1 , 0));
							Destroy(gameObject);
						}
					}
					else
					{
						if(playEimeraOnWallDark)
						{
							FTUE.instance.StartCoroutine("DarkWallInfos" , new Vector2(0 , 1));
							playEimeraOnWallDark = false;
						}
					}
				}
				break;
			
			case 4:
				ObjectifsImgHolder.instance.Disable();
				Destroy(gameObject);
				break;
			
			case 5:
				FTUE.instance.StartCoroutine("FtueGoBackToNeutral");
				Destroy(gameObject);
				break;
		}
	}
}
