/*
 * Plays an enemy model's legacy Animation clips by name, cross-fading into idle, walk, run,
 * attack, stun or lock clips. Jump blocks these requests for 0.7 seconds. Update flips which side
 * the creep attack uses at random times, and FixedUpdate ties every clip's playback speed to the
 * game's time scale outside cinematics.
 */
using System.Collections;
using UnityEngine;
public class LaunchAnim : MonoBehaviour
{
	public int animState;
	
	
	public AnimationClip idleAnim;
	
	public AnimationClip walkAnim;

	public AnimationClip runAnim;

	public AnimationClip atkLeftAnim;

	public AnimationClip atkRightAnim;
	public AnimationClip jumpAnim;

	public bool doAJump;

	public bool isATKLeft = true;
	public bool isCreep = true;
	public float timer = 0;
	public float timerMax = 1;
	public float timerJump =0;
	public float timerJumpDuration = 1;

	public AnimationClip stunAnim;

	public AnimationClip lockAnim;
	void Start(){
		UpdateAnimState("Idle");
	}
	public void UpdateAnimState(string animName)
	{
		// During a jump, requests are dropped, not queued, so the caller must send the state again
		// afterward.
		if(doAJump == false)
		{

			if(animName == "Idle")
			{
				gameObject.animation.clip = idleAnim;
				animation.CrossFade(idleAnim.name,0.3f);
			}

			else if( animName == "Walk")
			{
				gameObject.animation.clip = walkAnim;
				animation.CrossFade(walkAnim.name,0.3f);	
			}

			else if( animName == "Run")
			{
				gameObject.animation.clip = runAnim;
				animation.CrossFade(runAnim.name,0.1f);	
			}

			else if( animName == "AtkLeft")
			{
				// Creep attacks alternate between the left and right clips according to isATKLeft,
				// which Update flips at random.
				if(isCreep)
				{
					if(isATKLeft == true)
					{
						gameObject.animation.clip = atkLeftAnim;
						animation.CrossFade(atkLeftAnim.name,0.3f);	
					}
					else
					{
						gameObject.animation.clip = atkRightAnim;
						animation.CrossFade(atkRightAnim.name,0.3f);	
					}
				}
				else
				{
					gameObject.animation.clip = atkRightAnim;
					animation.CrossFade(atkLeftAnim.name,0.3f);									
				}
			
			}
			else if( animName == "Stun")
			{
				gameObject.animation.clip = stunAnim;
				animation.CrossFade(stunAnim.name,0.3f);	
			}
			else if( animName == "Lock")
			{
				gameObject.animation.clip = lockAnim;
				animation.CrossFade(lockAnim.name,1f);	
			}			
			else
			{
				Debug.Log("ANim name Doesn't Match -> " + animName);
			}
		}
	}
	public IEnumerator Jump()
	{
		// The stun flag is read from a Cac on the parent object, so this component has to sit on a
		// child of the enemy.
		if(transform.parent.GetComponent<Cac>()._isStunned == false)
		{
			doAJump = true;
			animation.clip = jumpAnim;
			animation.CrossFade(jumpAnim.name,0.3f);
			yield return new WaitForSeconds(0.7f);
			doAJump = false;
		}
		else
		{
			gameObject.animation.clip = stunAnim;
			animation.CrossFade(stunAnim.name,0.3f);
			yield return 0;
		}
	}
	void Update()
	{
		timer += Time.deltaTime;
		
		if(timer > timerMax)
		{
			// Every timerMax seconds, Random.Range(0, 4) gives 0 to 3, and only 3 passes 2, so the
			// side flips one time in four.
			if(Random.Range(0,4) > 2)
			{
				isATKLeft = !isATKLeft;
			}
			timer = 0;
		}
	}
	void FixedUpdate()
	{
		if (!TimeManager.instance.inCinematic) {
			// Every clip follows otherTimeScale, except during cinematics, when all run at normal
			// speed.
			foreach(AnimationState state in animation)
			{
				state.speed = TimeManager.instance.otherTimeScale;
			}
		} else {
			foreach(AnimationState state in animation)
			{
				state.speed = 1;
			}
		}
	}
}
