/*
 * Chooses the player's animation clip every frame. Awake registers the singleton. Update copies
 * movement and attack flags from stateMan unless the game is paused, then picks one clip by
 * priority: falling, raising, right attack while strafing, lock or left attack, walking, running,
 * fight idle, and finally idle. LaunchAnim crossfades to that clip. Afterwards every clip's speed
 * follows playerTimeScale, and walk and run playback speed also follows the controller's
 * moveSpeed.
 */
using UnityEngine;

public class PersoAnimManager : MonoBehaviour
{
	public static PersoAnimManager instance;

	public bool isRunning;

	public bool isWalking;

	public bool isAtackingLeft;

	public bool isAtackingRight;

	public bool isLocking;

	public bool isGoingLeft;

	public bool isGoingRight;

	public bool isGoingFrontOrBehind;

	public bool isRaising;

	public StateManager stateMan;

	public AnimationClip idle;

	public AnimationClip idleATKLeft;

	public AnimationClip idleATKRight;

	public AnimationClip run;

	public AnimationClip runATKLeft;

	public AnimationClip runATKRight;

	public AnimationClip lockIdle;

	public AnimationClip lockATK;

	public AnimationClip lockGoingLeft;

	public AnimationClip lockGoingLeftATK;

	public AnimationClip lockGoingRight;

	public AnimationClip lockGoingRightATK;

	public AnimationClip lockGoingBack;

	public AnimationClip lockGoingBackATK;

	public AnimationClip goingLeftRightATK;

	public AnimationClip goingRightRightATK;

	public AnimationClip goingFrontBehindRightATK;

	public AnimationClip falling;

	public AnimationClip walking;

	public AnimationClip idleFight;

	public AnimationClip raise;

	private float _hp;

	/// <summary>
	/// Parent height on the last grounded frame, used to tell a real fall from small drops.
	/// </summary>
	private float lastPosY;

	private Transform parentPos;

	/// <summary>
	/// Its _inFight flag selects the fight idle clips when standing still.
	/// </summary>
	public FightMusicPlayer _scriptFightMusicPlayer;

	private void Awake()
	{
		PersoAnimManager.instance = this;
	}

	private void Start()
	{
		// Reads the parent transform, so this object must have one.
		this.lastPosY = base.gameObject.transform.parent.position.y;
		this._hp = GameObject.FindGameObjectWithTag("Player").GetComponent<lifeGauje>().hp;
		this.parentPos = base.gameObject.transform.parent;
	}

	/// <summary>
	/// Returns the name of the last playing state found, or an empty string if none is playing.
	/// </summary>
	public string GetCurrentPlayingAnimationClip()
	{
		string result = string.Empty;
		foreach (AnimationState animationState in base.animation)
		{
			if (base.animation.IsPlaying(animationState.name))
			{
				result = animationState.name;
			}
		}
		return result;
	}

	private void Update()
	{
		// While paused, the flags freeze but clip selection still runs on their last values.
		if (!TimeManager.instance.gamePaused)
		{
			this.UpdateBooleans();
		}
		bool grounded = ThirdPersonControllerCS.instance.IsGrounded();
		// Example: grounded last at y 10, now at 9.6 and airborne, a drop of 0.4 plays falling;
		// the early return also skips the speed updates.
		if (!grounded && this.lastPosY - this.parentPos.position.y > 0.3f)
		{
			this.LaunchAnim(this.falling);
			return;
		}
		// Updated only when grounded, so rising during a jump gives a negative drop and does not
		// count as falling.
		if (grounded)
		{
			this.lastPosY = this.parentPos.position.y;
		}
		if (this.isRaising)
		{
			// Raising forces the player time scale back to 1.
			TimeManager.instance.playerTimeScale = 1f;
			this.LaunchAnim(this.raise);
		}
		else if (this.isAtackingRight && (this.isGoingLeft || this.isGoingRight || this.isGoingFrontOrBehind))
		{
			if (this.isGoingLeft)
			{
				this.LaunchAnim(this.goingLeftRightATK);
			}
			else if (this.isGoingRight)
			{
				this.LaunchAnim(this.goingRightRightATK);
			}
			else if (this.isGoingFrontOrBehind)
			{
				this.LaunchAnim(this.goingFrontBehindRightATK);
			}
		}
		else if (this.isLocking || this.isAtackingLeft)
		{
			if (this.isGoingLeft)
			{
				if (this.isAtackingRight)
				{
					this.LaunchAnim(this.lockGoingLeftATK);
				}
				else
				{
					this.LaunchAnim(this.lockGoingLeft);
				}
			}
			else if (this.isGoingRight)
			{
				if (this.isAtackingRight)
				{
					this.LaunchAnim(this.lockGoingRightATK);
				}
				else
				{
					this.LaunchAnim(this.lockGoingRight);
				}
			}
			else if (this.isGoingFrontOrBehind)
			{
				if (this.isAtackingRight)
				{
					this.LaunchAnim(this.lockGoingBackATK);
				}
				else
				{
					this.LaunchAnim(this.lockGoingBack);
				}
			}
			else if (!this.isGoingRight && !this.isGoingRight && !this.isGoingFrontOrBehind)
			{
				if (this.isAtackingRight)
				{
					this.LaunchAnim(this.lockATK);
				}
				else
				{
					this.LaunchAnim(this.lockIdle);
				}
			}
		}
		else if (this.isWalking)
		{
			this.LaunchAnim(this.walking);
		}
		else if (this.isRunning)
		{
			if (this.isAtackingLeft)
			{
				this.LaunchAnim(this.runATKLeft);
			}
			else if (this.isAtackingRight)
			{
				this.LaunchAnim(this.runATKRight);
			}
			else
			{
				this.LaunchAnim(this.run);
			}
		}
		else if (this._scriptFightMusicPlayer._inFight)
		{
			if (this.isAtackingLeft)
			{
				this.LaunchAnim(this.idleATKLeft);
			}
			else if (this.isAtackingRight)
			{
				this.LaunchAnim(this.idleATKRight);
			}
			else
			{
				this.LaunchAnim(this.idleFight);
			}
		}
		else
		{
			this.LaunchAnim(this.idle);
		}
		// Every state's speed follows playerTimeScale, then walk and run are tuned below.
		foreach (AnimationState animationState in base.animation)
		{
			animationState.speed = TimeManager.instance.playerTimeScale;
		}
		if (this.isWalking || this.isRunning)
		{
			float moveSpeed = ThirdPersonControllerCS.instance.moveSpeed;
			if (this.isWalking)
			{
				// Only the 0.5 term is scaled by time: with moveSpeed 6 and scale 1, speed is 0.2
				// × 2 + 0.5 = 0.9.
				base.animation["Arthya_walk_event"].speed = 0.2f * (moveSpeed / 3f) + 0.5f * TimeManager.instance.playerTimeScale;
			}
			else if (this.isRunning)
			{
				base.animation["Arthya_runV2_event"].speed = 0.2f * (moveSpeed / 3f) + 0.5f * TimeManager.instance.playerTimeScale;
			}
		}
	}

	/// <summary>
	/// Sets the default clip. When walking or running, it sets the unscaled walk or run speed and
	/// crossfades over 0.7 s at moveSpeed 3 or less, otherwise 0.3 s, stopping all other clips; any
	/// other clip crossfades over 0.3 s in the default mode.
	/// </summary>
	private void LaunchAnim(AnimationClip animToLaunch)
	{
		base.animation.clip = animToLaunch;
		if (this.isWalking || this.isRunning)
		{
			float moveSpeed = ThirdPersonControllerCS.instance.moveSpeed;
			if (this.isWalking)
			{
				base.animation["Arthya_walk_event"].speed = 0.2f * (moveSpeed / 3f) + 0.5f;
			}
			else if (this.isRunning)
			{
				base.animation["Arthya_runV2_event"].speed = 0.2f * (moveSpeed / 3f) + 0.5f;
			}
			base.animation.CrossFade(animToLaunch.name, (moveSpeed <= 3f) ? 0.7f : 0.3f, PlayMode.StopAll);
			return;
		}
		base.animation.CrossFade(animToLaunch.name, 0.3f);
	}

	/// <summary>
	/// Mirrors stateMan's movement and attack flags into this component's public fields.
	/// </summary>
	private void UpdateBooleans()
	{
		this.isWalking = this.stateMan.isWalking;
		this.isRunning = this.stateMan.isRunning;
		this.isAtackingLeft = this.stateMan.attackLeft;
		this.isAtackingRight = this.stateMan.attackRight;
		this.isLocking = this.stateMan.isLock;
		this.isGoingLeft = this.stateMan.strafingLeft;
		this.isGoingRight = this.stateMan.strafingRight;
		this.isGoingFrontOrBehind = this.stateMan.movingForwardOrBackward;
		this.isRaising = this.stateMan.isRaising;
	}

	/// <summary>
	/// Ends the intro flag on the IntroductionFTUE singleton.
	/// </summary>
	private void StopAnimRaising()
	{
		IntroductionFTUE.instance.inIntro = false;
	}
}
