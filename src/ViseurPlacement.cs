using UnityEngine;

/// <summary>
/// Crosshair on this object's GUITexture: viseurs[0] when no power or target is usable, viseurs[1]
/// when one is. It also starts two crosshair tutorials.
/// </summary>
public class ViseurPlacement : MonoBehaviour
{
	public static ViseurPlacement instance;
	
	GameObject player;
	
	public Texture2D[] viseurs;
	
	bool ftuePushed = false;
	bool ftue2Pushed = false;
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A neutral balance hides the crosshair. Only ResetViseur turns it back on.
		if(Balance.instance.balance == 0)
		{
			Disable();
		}
		if(guiTexture.enabled)
		{
			//quand le joueur est clair
			if(Balance.instance.balance == 1)
			{
				//si c'est possible d'utiliser les pouvoirs, on montre la cible
				if(ShootManager.instance.canUsePowers)
				{
					guiTexture.texture = viseurs[1];
					if(Cristal.instance.nbWarps == 1)
					{
						// ftuePushed is never reset, so this tutorial fires at most once per
						// instance. It needs nbWarps 1 and the player below y 200.
						if(player.transform.position.y < 200f && !ftuePushed)
						{
							TimeManager.instance.DoFTUEBulletTime(0f , 0f , 0.1f);
							FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[6];
							FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[7];
							FTUEGUI.instance.Enable();
							
							FTUEGUI.instance.StartCoroutine("WaitForMonoStun");
							ftuePushed = true;
						}
					}
				}
				//sinon la bonne
				else
				{
					guiTexture.texture = viseurs[0];
				}
			}
			//quand le joueur est sombre
			else if(Balance.instance.balance == -1)
			{
				//si la cible de l'attaque existe et est a porte de mouvement
				if(ShootManager.instance.tempEnemy != null && Vector3.Distance(player.transform.position , ShootManager.instance.tempEnemy.transform.position) < ShootManager.instance.darkAttackMinDist)
				{
					guiTexture.texture = viseurs[1];
					
					// The second tutorial needs nbWarps 2, the player below y 176 and a target
					// within darkAttackMinDist.
					if(Cristal.instance.nbWarps == 2)
					{
						if(player.transform.position.y < 176f && !ftue2Pushed)
						{
							TimeManager.instance.DoFTUEBulletTime(0.5f , 0.1f , 1f);
							FTUEGUI.instance.leftGUI.texture = FTUEGUI.instance.textures[16];
							FTUEGUI.instance.rightGUI.texture = FTUEGUI.instance.textures[17];
							FTUEGUI.instance.Enable();
							
							FTUEGUI.instance.StartCoroutine("WaitForLightAttack");
							ftue2Pushed = true;
						}
					}
				}
				//sinon la mauvaise
				else
				{
					guiTexture.texture = viseurs[0];
				}
			}
		}
	}
	
	public void ResetViseur()
	{
		guiTexture.enabled = true;
		guiTexture.texture = viseurs[0];
	}
	
	public void Disable()
	{
		guiTexture.enabled = false;
	}
}
