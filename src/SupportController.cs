/*
 * Drives a companion animal that either trails a slot marker near the player or fights a target
 * given to it from outside. Start picks the pair of support names from UserPrefs.playerID, binds
 * this animal to the SupportPosition object that matches its name, and sets ranges and per-species
 * speeds. Each FixedUpdate then runs one of two modes chosen by attackMode. Follow mode checks
 * crowding, teleports the animal when it is left behind, and otherwise moves it toward its slot or
 * idles it. Attack mode chases and strikes until the target dies, vanishes, or the player is too
 * far away.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SupportController : MonoBehaviour {

	/// <summary>
	/// Filled by setAttackTarget for the current target's kind and read by FixedUpdate and
	/// deliverAttack to check death and apply hits.
	/// </summary>
	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;

	private EasyMobileJoystick joyStick;

	private Animator supportAnimalAnim;
	private GameObject player;
	private GameObject supportBody;
	private GameObject[] supportBodies;
	private GameObject targetAnimal;
	private Transform supportTransform;
	private Transform otherSupportTransform;
	private Vector3 moveDirection;
	private Vector3 tempPos;
	private Quaternion rot;
	private GameObject bloodEffect;
	private GameObject waterSplashEffect;

	private float followRange;
	private float attackRange;
	private float leftBehindRange;
	private float retreatFromAttackRange;
	private float collisionDistance;
	private float supportCollisionDistance;
	private float spawnBackDistance;
	private float followTurnSpeed;
	private float collisionTurnSpeed;
	private float walkSpeed;
	private float runSpeed;
	private float speedLimiterY;
	private float speedLimiterX;
	/// <summary>
	/// Counts landed hits so blood appears on every fourth one: calls 1 to 3 raise it from 0 to 3,
	/// and the fourth resets it and spawns the effect.
	/// </summary>
	private int hitCount;
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	private float waterSplashHeight;
	private bool isRun;
	private bool isAttack;
	private bool attackMode;
	private bool targetDeathStatus;
	/// <summary>
	/// When true, followPlayer stops steering toward the slot so the collision turn in
	/// collisionDetection is not undone.
	/// </summary>
	private bool playerCollisionDetection;

	private string supportAnimal1Name;
	private string supportAnimal2Name;

	void Start () {
		supportAnimalAnim = GetComponent<Animator> ();
		supportTransform = transform;

		// The pair of names depends on playerID, and later code tells the first and second support
		// apart by checking whether the object's name contains one of them.
		if (UserPrefs.playerID == 0) {
			supportAnimal1Name = "SupportPlayerWolf1";
			supportAnimal2Name = "SupportPlayerWolf2";
		}

		if (UserPrefs.playerID == 1) {
			supportAnimal1Name = "SupportPlayerBear1";
			supportAnimal2Name = "SupportPlayerBear2";
		}

		if (UserPrefs.playerID == 2) {
			supportAnimal1Name = "SupportPlayerSabertooth1";
			supportAnimal2Name = "SupportPlayerSabertooth2";
		}

		if (UserPrefs.playerID == 3) {
			supportAnimal1Name = "SupportPlayerElephant1";
			supportAnimal2Name = "SupportPlayerElephant2";
		}

		// The first support name claims SupportPosition1 and the second claims SupportPosition2;
		// that object becomes the slot this animal follows.
		supportBodies = GameObject.FindGameObjectsWithTag ("SupportPosition");
		foreach (GameObject supportBody in supportBodies) {
			
			if (supportBody.name.Equals ("SupportPosition1") && gameObject.name.Contains (supportAnimal1Name)) {
				this.supportBody = supportBody;
			}
			if (supportBody.name.Equals ("SupportPosition2") && gameObject.name.Contains (supportAnimal2Name)) {
				this.supportBody = supportBody;
			}
		}

		bloodEffect = (GameObject)Resources.Load ("BloodSplat");

		waterSplashEffect = (GameObject)Resources.Load ("Effects/WaterSplashEffect");
		waterSplashRunInterval = 0.01f;
		waterSplashWalkInterval = 0.2f;
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;

		attackRange = 4.0f;
		leftBehindRange = 25.0f;
		retreatFromAttackRange = 20.0f;
		collisionDistance = 1.0f;
		supportCollisionDistance = 0.5f;
		spawnBackDistance = 2.0f;
		followTurnSpeed = 15.0f;
		collisionTurnSpeed = 60.0f;
		walkSpeed = 2.7f;
		runSpeed = 8f;

		// Species speeds replace the defaults set just above. In the final branch followRange
		// keeps its default of 0, so any distance from the slot counts as out of range.
		if (name.Contains ("SupportPlayerWolf")) {
			runSpeed = 17;
			walkSpeed = 7;
			followRange = 2.0f;
		} else if (name.Contains ("PlayerSabertooth")) {
			runSpeed = 17;
			walkSpeed = 6;
			followRange = 2.0f;
		} else if (name.Contains ("PlayerBear")) {
			runSpeed = 10;
			walkSpeed = 4;
			followRange = 2.0f;
		} else if (name.Contains ("PlayerElephant")) {
			runSpeed = 12;
			walkSpeed = 6;
			followRange = 3.0f;
		} else {
			runSpeed = 17;
			walkSpeed = 7;
		}

		attackMode = false;
		isAttack = false;
		playerCollisionDetection = false;
		hitCount = 0;
	}

	void FixedUpdate () {
		// followPlayer reads joyStick every step, whatever the control setting.
		if (joyStick == null){
			joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}

		if (player == null){
			player = GameObject.FindWithTag("Player");
		}

		// Only the SupportPlayer1 animal, and only when both supports are enabled, looks up the
		// other one for the spacing check in collisionDetection.
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1")) {
			otherSupportTransform = GameObject.FindWithTag("SupportPlayer2").transform;
		}

		if (attackMode == false) {
			collisionDetection ();
			// Anything more than 25 units from the player is moved back behind its slot before
			// following resumes.
			if (Vector3.Distance (supportTransform.position, player.transform.position) > leftBehindRange) {
				spawnBehindPlayer ();
			}
			if (Vector3.Distance (supportTransform.position, supportBody.transform.position) > followRange) {
				followPlayer ();
			} else {
				if (supportAnimalAnim.GetBool ("IsIdle") == false) {
					idleAnimation ();
				}
			}
		} else {
			if (targetAnimal != null) {
				// The target is dropped once the player is 20 or more units away, which pulls the
				// animal back to follow mode on the next step.
				if (Vector3.Distance (player.transform.position, supportTransform.position) < retreatFromAttackRange){
					if (targetAnimal.CompareTag ("Type1Animal")) {
						// A Type1 target with no Type1NPCAnimalController has its death status
						// read from MeatSnatchAnimalController instead.
						if (Type1Controller != null ? !Type1Controller.getDeathStatus () : !targetAnimal.GetComponent<MeatSnatchAnimalController> ().getDeathStatus ()) {
							attackEnemy ();
						} else {
							setAttackMode (false);
						}
					} else if (targetAnimal.CompareTag ("Type2Animal")) {
						if (!Type2Controller.getDeathStatus ()) {
							attackEnemy ();
						} else {
							setAttackMode (false);
						}
					} else if (targetAnimal.CompareTag ("Type3Animal")) {
						if (!Type3Controller.getDeathStatus ()) {
							attackEnemy ();
						} else {
							setAttackMode (false);
						}
					}
				} else {
					setAttackMode (false);
				}
			} else {
				setAttackMode (false);
			}
		}
	}

	/// <summary>
	/// Sets playerCollisionDetection when the animal is within 1 unit of the player.
	/// </summary>
	private void collisionDetection (){
		if (Vector3.Distance (supportTransform.position, player.transform.position) < collisionDistance) {
			if (playerCollisionDetection == false) {
				playerCollisionDetection = true;
			}
		} else {
			if (playerCollisionDetection == true) {
				playerCollisionDetection = false;
			}
		}

		// For the SupportPlayer1 animal the flag is then decided by this check alone: within 0.5
		// units of the other support sets it, and anything farther clears it.
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1")) {
			if (Vector3.Distance (otherSupportTransform.position, supportTransform.position) < supportCollisionDistance) {
				if (playerCollisionDetection == false) {
					playerCollisionDetection = true;
				}
				// Turning at 60 degrees per second steers the two supports apart while
				// followPlayer skips its own steering.
				supportTransform.Rotate(0.0f, Time.deltaTime * collisionTurnSpeed, 0.0f);
			} else {
				if (playerCollisionDetection == true) {
					playerCollisionDetection = false;
				}
			}
		}
	}

	/// <summary>
	/// Moves along the animal's current forward axis, not straight along moveDirection, so it
	/// curves toward the slot as lookAtPosition turns it. The Speed parameter is 0 for walking and
	/// 1 for running.
	/// </summary>
	private void followPlayer () {
		moveDirection = supportBody.transform.position - supportTransform.position;
		if (playerCollisionDetection == false) {
			lookAtPosition (followTurnSpeed);
		}
		if (supportAnimalAnim.GetBool ("IsLocomotion") == false) {
			locomotionAnimation ();
		}
		setSpeedRelativeToJoystick ();
		if (isRun == false) {
			if (supportAnimalAnim.GetFloat ("Speed") != 0) {
				supportAnimalAnim.SetFloat ("Speed", 0);
			}
			supportTransform.position += supportTransform.forward * walkSpeed * Time.deltaTime  * speedLimiterY;
		} else {
			if (supportAnimalAnim.GetFloat ("Speed") != 1) {
				supportAnimalAnim.SetFloat ("Speed", 1);
			}
			supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime  * speedLimiterY;
		}
	}

	/// <summary>
	/// Scales follow speed from the joystick. With y 0.9 and x 0.2, 1 - 0.2 = 0.8 &gt; 0.6, so the
	/// result is 0.9. With y 0.9 and x 0.5, the x factor falls to 0.8 and the result is 0.72. A
	/// centred stick gives 1. Any y below 0.5 but not 0 gives 0.5.
	/// </summary>
	private void setSpeedRelativeToJoystick () {
		if (Mathf.Abs (joyStick.position.y) >= 0.5f) {
			if ((1 - Mathf.Abs (joyStick.position.x)) > 0.6f) {
				speedLimiterX = 1;
			} else {
				speedLimiterX = 0.8f;
			}
			speedLimiterY = (Mathf.Abs (joyStick.position.y) * speedLimiterX);
		} else {
			if (Mathf.Abs (joyStick.position.y) <= 0f) {
				speedLimiterY = 1;
			} else if (Mathf.Abs (joyStick.position.y) < 0.5f) {
				speedLimiterY = 0.5f;
			}
		}
	}

	/// <summary>
	/// Parenting to the player makes the local z offset follow the player's facing, so the animal
	/// lands spawnBackDistance behind its slot. It is then unparented with its world position kept.
	/// </summary>
	private void spawnBehindPlayer () {
		supportTransform.parent = player.transform;
		tempPos = new Vector3 (supportBody.transform.position.x, supportBody.transform.position.y, supportBody.transform.position.z);
		supportTransform.position = tempPos;
		supportTransform.localPosition = new Vector3 (supportTransform.localPosition.x, supportTransform.localPosition.y, supportTransform.localPosition.z - spawnBackDistance);
		supportTransform.parent = null;
	}

	/// <summary>
	/// Within attackRange the animal strikes; farther away it chases at full run speed, with no
	/// joystick scaling.
	/// </summary>
	private void attackEnemy () {
		if (Vector3.Distance (supportTransform.position, targetAnimal.transform.position) > attackRange) {
			chaseEnemy ();
		} else {
			supportAttackTarget ();
		}
	}

	private void chaseEnemy () {
		moveDirection = targetAnimal.transform.position - supportTransform.position;
		lookAtPosition (followTurnSpeed);
		if (supportAnimalAnim.GetBool ("IsLocomotion") == false) {
			locomotionAnimation ();
			// Speed is set to 1 only when locomotion starts, so a chase begun from walking still
			// plays the run blend.
			supportAnimalAnim.SetFloat ("Speed", 1);
		}
		supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime;
	}

	private void supportAttackTarget () {
		// isAttack blocks any new attack until isAttackFalse runs 1.05 seconds later. Invoke finds
		// that method by its name string, so renaming it breaks the reset.
		if ((supportAnimalAnim.GetBool ("IsAttack1") == false) && (supportAnimalAnim.GetBool ("IsAttack2") == false) && isAttack == false) {
			isAttack = true;
			attackAnimation ();
			Invoke ("isAttackFalse", 1.05f);
		}
	}

	void OnTriggerStay (Collider other) { // Check if the support animal is in the shallow water.
		if (other.gameObject.CompareTag ("Water")) {
			// Splashes are spaced by time: at least 0.01 seconds apart while running and 0.2
			// seconds while walking. Each spawns slightly above the animal's position.
			if (isRun == true && supportAnimalAnim.GetBool ("IsLocomotion") == true && waterSplashTimeStamp + waterSplashRunInterval < Time.time) {
				waterSplashTimeStamp = Time.time;
				Vector3 waterSplashDetector = new Vector3 (supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate (waterSplashEffect, waterSplashDetector, Quaternion.identity);
			} else if (isRun == false && supportAnimalAnim.GetBool ("IsLocomotion") == true && waterSplashTimeStamp + waterSplashWalkInterval < Time.time) {
				waterSplashTimeStamp = Time.time;
				Vector3 waterSplashDetector = new Vector3 (supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate (waterSplashEffect, waterSplashDetector, Quaternion.identity);
			}
		}
	}

	private void idleAnimation () {
		supportAnimalAnim.SetBool ("IsLocomotion", false);
		supportAnimalAnim.SetBool ("IsAttack1", false);
		supportAnimalAnim.SetBool ("IsAttack2", false);
		supportAnimalAnim.SetBool ("IsIdle", true);
	}

	private void locomotionAnimation () {
		supportAnimalAnim.SetBool ("IsIdle", false);
		supportAnimalAnim.SetBool ("IsAttack1", false);
		supportAnimalAnim.SetBool ("IsAttack2", false);
		supportAnimalAnim.SetBool ("IsLocomotion", true);
	}

	private void attackAnimation () {
		supportAnimalAnim.SetBool ("IsLocomotion", false);
		supportAnimalAnim.SetBool ("IsIdle", false);
		// Both support names choose the same way. Random.Range with integers excludes the upper
		// bound, so each of the two attack animations gets a 50 percent chance.
		if (supportTransform.name.Contains (supportAnimal1Name)) {
			if (UnityEngine.Random.Range (0, 2) == 0) {
				supportAnimalAnim.SetBool ("IsAttack2", false);
				supportAnimalAnim.SetBool ("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool ("IsAttack1", false);
				supportAnimalAnim.SetBool ("IsAttack2", true);
			}
		} else if (supportTransform.name.Contains (supportAnimal2Name)) {
			if (UnityEngine.Random.Range (0, 2) == 0) {
				supportAnimalAnim.SetBool ("IsAttack2", false);
				supportAnimalAnim.SetBool ("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool ("IsAttack1", false);
				supportAnimalAnim.SetBool ("IsAttack2", true);
			}
		}
	}

	/// <summary>
	/// The run state chooses between walkSpeed and runSpeed in follow mode and sets the splash
	/// interval.
	/// </summary>
	public void setRun(bool runState){
		if (runState == false) {
			isRun = false;
		} else {
			isRun = true;
		}
	}

	/// <summary>
	/// A hit lands only if the target is still inside attackRange when this is called. The second
	/// argument to getHit is 1 or 2 depending on which support name matches, and 0 for Type3
	/// targets.
	/// </summary>
	public void deliverAttack () {
		if (targetAnimal != null && Vector3.Distance (supportTransform.position, targetAnimal.transform.position) < attackRange) {
			if (hitCount < 3) {
				hitCount++;
			} else {
				hitCount = 0;
				Instantiate (bloodEffect, targetAnimal.transform.position, Quaternion.identity);
			}
			if (targetAnimal.CompareTag ("Type1Animal")) {
				if (Type1Controller!=null){
					if (supportTransform.name.Contains (supportAnimal1Name)) {
						Type1Controller.getHit (1, 1);
					} else if (supportTransform.name.Contains (supportAnimal2Name)) {
						Type1Controller.getHit (1, 2);
					}
				}else if (targetAnimal.GetComponent<MeatSnatchAnimalController>() != null) {
					if (supportTransform.name.Contains (supportAnimal1Name)) {
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit (1, 1);
					} else if (supportTransform.name.Contains (supportAnimal2Name)) {
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit (1, 2);
					}
				}

			} 
			if (targetAnimal.CompareTag ("Type2Animal")) {
				if (supportTransform.name.Contains (supportAnimal1Name)) {
					Type2Controller.getHit (1, 1);
				} else if (supportTransform.name.Contains (supportAnimal2Name)) {
					Type2Controller.getHit (1, 2);
				}
			}
			if (targetAnimal.CompareTag ("Type3Animal")) {
				Type3Controller.getHit (1, 0);
			}
		}
	}

	/// <summary>
	/// Clearing attack mode also drops the target, so FixedUpdate goes back to following on its
	/// next step.
	/// </summary>
	private void setAttackMode (bool attackModeStatus){
		if (attackModeStatus == false) {
			attackMode = false;
			targetAnimal = null;
		} else {
			attackMode = true;
		}
	}

	/// <summary>
	/// A null enemy is ignored. Otherwise the attack range is set from the target's kind: Rhino or
	/// Elephant 4, other Type1 4.5, Type2 4, Type3 3.5.
	/// </summary>
	public void setAttackTarget(GameObject enemy){
		if (enemy != null) {
			targetAnimal = enemy;
			if (targetAnimal.CompareTag ("Type1Animal")) {
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController> ();
				if (targetAnimal.name.Contains ("Rhino") || targetAnimal.name.Contains ("Elephant")) {
					attackRange = 4;
				} else {
					attackRange = 4.5f;
				}
			} else if (targetAnimal.CompareTag ("Type2Animal")) {
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController> ();
				attackRange = 4;
			} else if (targetAnimal.CompareTag ("Type3Animal")) {
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController> ();
				attackRange = 3.5f;
			}
			setAttackMode (true);
		}
	}

	/// <summary>
	/// Runs through the Invoke in supportAttackTarget; it returns to idle so the next FixedUpdate
	/// can strike again or chase.
	/// </summary>
	private void isAttackFalse () {
		isAttack = false;
		idleAnimation ();
	}

	/// <summary>
	/// Keeps only the yaw so the animal never pitches toward a higher or lower point. With a 0.02
	/// second step and speed 15, each call covers 0.3 of the remaining angle.
	/// </summary>
	private void lookAtPosition(float rotateSpeed){
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		supportTransform.rotation = Quaternion.Slerp (supportTransform.rotation, rot, Time.deltaTime * rotateSpeed); 
	}

	public void PlayRunSound(){
	}

	public void StopRunSound(){
	}

}
