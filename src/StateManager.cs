/*
 * Turns input, balance and other singletons into movement and attack flags each frame. While the
 * introduction is ready for animation only isRaising is set, and every other flag keeps its
 * previous value. Otherwise the attack flags come first, then the move flags, then isLock and the
 * walk or run state from the controller's speed.
 */
using UnityEngine;

public class StateManager : MonoBehaviour {

	public bool strafingLeft = false;
	public bool strafingRight = false; 

	public bool movingForward = false;
	public bool movingBackward = false;
	public bool movingForwardOrBackward = false;

	public bool isLock;

	public bool isRunning = false;
	public bool isWalking = false;

	public bool attackLeft = false;
	public bool attackRight = false;

	public bool isRaising;

	void Start() {

	}

	// Update is called once per frame
	void Update() {
		if(IntroductionFTUE.instance.readyForAnimation) {
			isRaising = true;
			return;
		}
		else
			isRaising = false;

		CkectAttackStates();
		CheckMoveStates();

		if(movingForward || movingBackward)
			movingForwardOrBackward = true;
		else
			movingForwardOrBackward = false;

		// Lock holds, in this order, with a camera target, while strafing, or while the light shot
		// is held at negative balance with its sound playing.
		if(Camera.main.GetComponent<PFA_CamControl3>().target != null)
			isLock = true;
		else if(strafingLeft || strafingRight)
			isLock = true;
		else if(Input.GetAxis("Shot") > 0.05f && Balance.instance.balance < 0 && ShootManager.instance._sfxLightShootIsPlaying)
			isLock = true;
		else
			isLock = false;

		// Speed above 3 counts as running and above 0.3 as walking; 2 gives walking, 0.2 neither.
		if(ThirdPersonControllerCS.instance.moveSpeed > 3) {
			isRunning = true;
			isWalking = false;
		} else if(ThirdPersonControllerCS.instance.moveSpeed > 0.3) {
			isWalking = true;
			isRunning = false;
		} else {
			isRunning = false;
			isWalking = false;
		}
	}


	/// <summary>
	/// Shot above 0.05 at negative balance gives attackLeft unless the warp lock is on; Shot below
	/// -0.05 at positive balance with a target gives attackRight. At balance 0 both stay false.
	/// </summary>
	void CkectAttackStates() {
		if(Input.GetAxis("Shot") > 0.05f && Balance.instance.balance < 0 && !Cristal.instance.lockLightAttackAfterWarp) {
			attackLeft = true;
			attackRight = false;
		}else if(Input.GetAxis("Shot") < -0.05f && Balance.instance.balance > 0 && ShootManager.instance.tempEnemy != null) {
			attackLeft = false;
			attackRight = true;
		}else {
			attackLeft = false;
			attackRight = false;
		}
	}

	/// <summary>
	/// All four flags are cleared when L1 is up or Shot is in its dead zone. Up to two blocks below
	/// can set them again in the same frame, the later one winning: L1 with a target at balance 0
	/// or above, then a negative or positive Shot.
	/// </summary>
	void CheckMoveStates(){
		//ENEMY LOCKED 
		if(!Input.GetButton("L1") || (Input.GetAxis("Shot") < 0.05f && Input.GetAxis("Shot") > -0.05f)) {
			strafingLeft = false;
			strafingRight = false;
			movingForward = false;
			movingBackward = false;
		}

		//DARK
		if(Input.GetButton("L1") && Balance.instance.balance >= 0 && ShootManager.instance.tempEnemy != null) {
			// With the stick past -0.05 to the left, a larger vertical value gives forward or
			// backward, otherwise strafing left. Example: H -0.6, V 0.3 strafes left; H -0.2, V
			// 0.8 moves forward.
			if(Input.GetAxis("Horizontal") < -0.05f) {
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				} else {
					strafingLeft = true;
					strafingRight = false;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") > 0.05f) {
				// The right side mirrors the left case, strafing right when horizontal dominates.
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				}else {
					strafingLeft = false;
					strafingRight = true;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") < 0.05f && Input.GetAxis("Horizontal") > -0.05f) {
				strafingLeft = false;
				strafingRight = false;
				if(Input.GetAxis("Vertical") > 0.05f) {
					movingForward = true;
					movingBackward = false;
				} else if(Input.GetAxis("Vertical") < -0.05f) {
					movingForward = false;
					movingBackward = true;
				} else if(Input.GetAxis("Vertical") < 0.05f && Input.GetAxis("Vertical") > -0.05f) {
					movingForward = false;
					movingBackward = false;
				}
			}
		}
		// Negative Shot with a target at positive balance runs the same stick mapping, overwriting
		// what the L1 block set.
		if(Input.GetAxis("Shot") < -0.05f&& ShootManager.instance.tempEnemy!=null && Balance.instance.balance > 0) {
			if(Input.GetAxis("Horizontal") < -0.05f) {
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				} else {
					strafingLeft = true;
					strafingRight = false;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") > 0.05f) {
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				} else {
					strafingLeft = false;
					strafingRight = true;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") < 0.05f && Input.GetAxis("Horizontal") > -0.05f) {
				strafingLeft = false;
				strafingRight = false;
				if(Input.GetAxis("Vertical") > 0.05f) {
					movingForward = true;
					movingBackward = false;
				} else if(Input.GetAxis("Vertical") < -0.05f) {
					movingForward = false;
					movingBackward = true;
				} else if(Input.GetAxis("Vertical") < 0.05f && Input.GetAxis("Vertical") > -0.05f) {
					movingForward = false;
					movingBackward = false;
				}
			}
		
		} else if(Input.GetAxis("Shot") > 0.05f && Balance.instance.balance!=0 && !Cristal.instance.lockLightAttackAfterWarp && ShootManager.instance._sfxLightShootIsPlaying) {
			if(Input.GetAxis("Horizontal") < -0.05f) {
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				} else {
					strafingLeft = true;
					strafingRight = false;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") > 0.05f) {
				if(Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal"))) {
					if(Input.GetAxis("Vertical") > 0.05f) {
						movingForward = true;
						movingBackward = false;
						strafingLeft = false;
						strafingRight = false;
					} else if(Input.GetAxis("Vertical") < -0.05f) {
						movingForward = false;
						movingBackward = true;
						strafingLeft = false;
						strafingRight = false;
					}
				} else {
					strafingLeft = false;
					strafingRight = true;
					movingForward = false;
					movingBackward = false;
				}
			} else if(Input.GetAxis("Horizontal") < 0.05f && Input.GetAxis("Horizontal") > -0.05f) {
				strafingLeft = false;
				strafingRight = false;
				if(Input.GetAxis("Vertical") > 0.05f) {
					movingForward = true;
					movingBackward = false;
				} else if(Input.GetAxis("Vertical") < -0.05f) {
					movingForward = false;
					movingBackward = true;
				} else if(Input.GetAxis("Vertical") < 0.05f && Input.GetAxis("Vertical") > -0.05f) {
					movingForward = false;
					movingBackward = false;
				}
			}
		
		}

	}

}
