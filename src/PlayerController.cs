/*
 * Drives the player animal in a Unity scene. Each fixed step it reads a mobile joystick to walk,
 * run, back up and turn a CharacterController. Update adds extra gravity, the jump push, music
 * volume fades and an eased offset for the EmptyBody object. Action methods called from elsewhere
 * (playerAttack, playerEat, playerDig, playerDrink, getHit, deathAnimation) check and set shared
 * status flags, and those flags decide whether FixedUpdate moves the player at all. Each action
 * switches one Animator boolean on and clears the others, and keeps its target in attackedAnimal
 * so deliverAttack and eatAnimal can act on it later, while triggers handle power-ups, water
 * splashes and snow detection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerController : MonoBehaviour
{
	#region Variables

    //Components variables
	private Animator playerAnim;
	/// <summary>
	/// Looked up lazily in FixedUpdate by the Joystick tag; its position x and y drive every branch
	/// of playerMovement.
	/// </summary>
	private EasyMobileJoystick joyStick;
	private EventHandler HUDMenu;

	/// <summary>
	/// Support animals and their controllers stay null until supportAnimalCheck or
	/// supportMatedAnimalCheck finds them; the support helpers below call the controllers only when
	/// the matching UserPrefs flag is true.
	/// </summary>
	private GameObject supportAnimal1;
	private GameObject supportAnimal2;
	private SupportController supportController1;
	private SupportController supportController2;
	//References to components
	private Transform playerTransform;
    private Rigidbody playerRigidBody;
	private CharacterController playerCharacterController;
	/// <summary>
	/// Scene object named EmptyBody; Update eases its local position between the original position
	/// captured in Start and a per-animal attacking position, chosen by changeEmptyBody.
	/// </summary>
	private GameObject emptyBody;
    private GameObject sprayPos;

	//Game Objects
	private GameObject attackedAnimal;

	//Effects GameObjects
	private GameObject bloodEffect;
	private GameObject sleepEffect;
	private GameObject levelUpEffect;
	private GameObject digEffect;
	private GameObject beeEffect;
	private GameObject waterSplashEffect;
	private GameObject attackBuffEffect;
	private GameObject stealth1UpEffect;
	private GameObject clawEffect;

	//Other variables
	private Vector3 attackFOV;
	/// <summary>
	/// Animator state saved by getHit: 0 idle, 1 locomotion, 2 Attack1, 3 Attack2. It keeps its old
	/// value when none of those booleans is on.
	/// </summary>
	private int previousState;

	//Joystick variables
	private float joystickXRotation;
	private float joystickYRotation;
	private float joystickForwardSpeed;
	private float joystickBackwardSpeed;
	private float joystickRightSpeed;
	private float joystickLeftSpeed;
	private float speedAdjust;

	//Water Splash variables
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	private float waterSplashHeight;

	//Blend animation variables
	private float blendingPosY = 0.06f;
	private float blendingPosX = 0.3f;

	//Attack, eat radius variables
	private float attackRadius;
	private float eatRadius;
	private float stinkRadius;

	//Speed variables
	private float runSpeed;
	private float jumpSpeed;
	/// <summary>
	/// runSpeed, walkSpeed and backWalkSpeed are distances per fixed step, multiplied by the
	/// joystick y value in playerMovement.
	/// </summary>
	private float walkSpeed;
	private float backWalkSpeed;
	/// <summary>
	/// Turn speeds are degrees per second, multiplied by joystick x and the step time.
	/// </summary>
	private float walkTurnSpeed;
	private float runTurnSpeed;
	private float hitTime;

	//Player status variables
    private bool isLevelFinished;
	/// <summary>
	/// Set only by playerSpeed from the Speed value; it picks run or walk speed, turn rate, support
	/// animal pace and splash interval.
	/// </summary>
	private bool isRun;
	private bool isAttack;
	private bool isEat;
	private bool isDrink;
	private bool isHit;
	private bool isDig;
	/// <summary>
	/// Once true nothing here sets it back; it stops movement, every action and repeated death
	/// handling until the scene reloads.
	/// </summary>
	private bool isdead;
	private bool isSpray;
	/// <summary>
	/// Remembers the pace last sent to the support animals so setRun is only called when it
	/// changes.
	/// </summary>
	private bool isSupportRun;
	private bool isAboveGround;
	private bool isJump;

	private ParticleSystem snowEffectBack;
	private ParticleSystem snowEffectFront;

    private float waterSplashSoundPlayTime;
    private float waterSplashSoundTimeStamp;

	/// <summary>
	/// Set true when deliverAttack lands on a target; any joystick movement sets it false again,
	/// and Update eases emptyBody toward the matching position.
	/// </summary>
	private bool changeEmptyBody;
	private Vector3 emptyBodyAttackingPosition;
	private Quaternion emptyBodyAttackingRotation;
	private Vector3 emptyBodyOriginalPosition;
	private Quaternion emptyBodyOriginalRotation;
	private GameObject manager;
	/// <summary>
	/// Follows the tag of the last surface the CharacterController touched; Start assumes snow.
	/// </summary>
	private bool isSnow;
	/// <summary>
	/// One-shot latches so the GameManager sound state changes once per switch between running and
	/// idle instead of every fixed step; Update also reads them to fade the music volume.
	/// </summary>
	private bool isStartedRunning;
	private bool isStartedIdle;

	#endregion Variables

	#region Encapsulated Variables

	/// <summary>
	/// Lets other scripts send emptyBody toward or away from the attacking position; playerMovement
	/// overwrites it with false whenever the player moves.
	/// </summary>
	public bool ChangeEmptyBody
	{
		get
		{
			return this.changeEmptyBody;
		}
		set
		{
			changeEmptyBody = value;
		}
	}

	/// <summary>
	/// While true, Update pushes the controller along transform.forward every frame and FixedUpdate
	/// skips joystick movement; setJumpFalse clears it.
	/// </summary>
	public bool IsJump
	{
		get
		{
			return this.isJump;
		}
		set
		{
			isJump = value;
		}
	}

	#endregion Encapsulated Variables

	#region Start and FiexedUpdate

	// Use this for initialization	
	void Start ()
	{
        //This is the player's first run. Level 1 started first time.
        if ( Constants.PlayFirstTime == false )
        {
            // The analytics event is logged only on the call that flips this flag from false to
            // true.
            Constants.PlayFirstTime = true;
            SingeltonBase<GAManager>.Instance.LogDesignEvent( "Tutorial::LevelStartFirstTime" );
        }

		// Start needs the EmptyBody object, a Manager-tagged object and the SnowEffect children to
		// exist, because the lookups below are used without null checks.
		playerTransform = transform;
		playerCharacterController = GetComponent<CharacterController>();

        //Loading effect game objects
		bloodEffect = (GameObject) Resources.Load("BloodSplat");
		sleepEffect = (GameObject) Resources.Load("Effects/SleepEffect");
		attackBuffEffect = (GameObject) Resources.Load("Effects/AttackBuffEffect");
		digEffect = (GameObject) Resources.Load("Effects/DigEffect");
		waterSplashEffect = (GameObject) Resources.Load("Effects/WaterSplashEffect");
		levelUpEffect = (GameObject) Resources.Load("Effects/LevelUpEffect");
		stealth1UpEffect = (GameObject) Resources.Load("Effects/Stealth1UpEffect");
		clawEffect = (GameObject) Resources.Load("Effects/ClawEffect");

		emptyBody = GameObject.Find ("EmptyBody");
		HUDMenu = GameObject.FindWithTag ("Manager").GetComponent<EventHandler>();
		manager = GameObject.FindGameObjectWithTag ("Manager");
		// The turn is applied before the original local rotation is captured below, so that stored
		// rotation already includes it.
		emptyBody.transform.Rotate (16.96132f,180f,0f);

		playerAnim = GetComponent<Animator>();
		playerAnim.SetBool("IsIdle",true);
		changeEmptyBody = false;

		//Player abilities
		if( name.Contains("PlayerWolf") )
		{
			// Speeds are picked by substring of the object name, checked in this order; a name
			// matching none gets the last branch's values.
			runSpeed = 0.34f;
			walkSpeed = 0.15f;
			backWalkSpeed = 0.15f;
		}
		else if( name.Contains("PlayerSabertooth") )
		{
			runSpeed = 0.4f;
			walkSpeed = 0.15f;
			backWalkSpeed = 0.15f;
		}
		else if( name.Contains("PlayerBear"))
		{
			runSpeed = 0.26f;
			walkSpeed = 0.13f;
			backWalkSpeed = 0.13f;
		}
		else if( name.Contains("PlayerElephant"))
		{
			runSpeed = 0.26f;
			walkSpeed = 0.13f;
			backWalkSpeed = 0.13f;
		}	
		else
		{
			runSpeed = 0.4f;
			walkSpeed = 0.2f;
			backWalkSpeed = 0.2f;
		}

		// Shared values for every animal. At x = 1 and a 0.02 s step a walking turn is 25 × 0.02 =
		// 0.5 degrees per step.
		attackRadius = 6f;
		eatRadius = 2.7f;
		stinkRadius = 8f;
		jumpSpeed = 0.03f;
		walkTurnSpeed = 25f;
		runTurnSpeed = 30f;
		hitTime = 0f;

		waterSplashRunInterval = 0.05f;
		waterSplashWalkInterval = 0.2f;
		// Both timestamps start at Time.time, so the first splash and first splash sound come only
		// after their interval has passed.
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;

        waterSplashSoundTimeStamp = Time.time;

        isLevelFinished = false;
		isRun = false;
		isAttack = false;
		isEat = false;
		isHit = false;
		isdead = false;
		isSpray = false;
		isDig = false;
		isJump = false;

		isSnow = true;
		isStartedRunning = false;
		isStartedIdle = false;

        waterSplashSoundPlayTime = 1.2f;
		// emptyBodyAttackingPosition is chosen by name just below; if no name matches it stays at
		// its default, Vector3.zero.
		emptyBodyOriginalPosition = emptyBody.transform.localPosition;
		emptyBodyOriginalRotation = emptyBody.transform.localRotation;

		// FindChild needs direct children named SnowEffect1 and SnowEffect2; showBackSnowOnRun and
		// showFrontSnowOnRun play them.
		snowEffectBack = playerTransform.FindChild("SnowEffect1").GetComponent<ParticleSystem>();
		snowEffectFront = playerTransform.FindChild("SnowEffect2").GetComponent<ParticleSystem>();

		//setting eat do dead animal attacking position
		if(gameObject.name.Contains("Wolf"))
			emptyBodyAttackingPosition = new Vector3(0,6.22f,-9.42f);
		else if(gameObject.name.Contains("Bear"))
			emptyBodyAttackingPosition = new Vector3(-0.03f,3.17f,-4.4f);
		else if(gameObject.name.Contains("Elephant"))
			emptyBodyAttackingPosition = new Vector3(-0.03f,11.18f,-15.06f);
		else if(gameObject.name.Contains("Sabertooth"))
			emptyBodyAttackingPosition = new Vector3(-0.03f,3.56f,-4.82f);
	}

	/// <summary>
	/// The level check is the body of the joystick null check, so the Joystick lookup runs only
	/// while the joystick is missing and the level is not finished.
	/// </summary>
	void FixedUpdate()
	{
		//Null reference checks
		if (joyStick == null)
		if (isLevelFinished == false)
		{
			joyStick = GameObject.FindWithTag ("Joystick").GetComponent<EasyMobileJoystick> ( );
		}

		// A support slot left disabled in UserPrefs stays null, so supportAnimalCheck is called
		// again every fixed step, twice when both slots are null.
		if(supportAnimal1 == null)
			supportAnimalCheck();

		if(supportAnimal2 == null)
			supportAnimalCheck();

		playerHeightCheck();

		//Movement script with joystick
		if (isdead == false && isAttack == false && isEat == false && isDig == false && isJump == false)
		{
			// Joystick motion is frozen while dead, attacking, eating, digging or jumping; those
			// flags must be cleared by their timers or setters before the player moves again.
			playerMovement ();
		}
	}

	void LateUpdate()
	{
		
	}

	/// <summary>
	/// Runs each frame for extra gravity, the jump push, the music fade and emptyBody easing.
	/// </summary>
	void Update()
	{
		if(!playerCharacterController.isGrounded)
		{
			// A fixed displacement per frame, not an accumulating velocity. With default gravity
			// of 9.81 at 60 fps this moves 29.43 / 60 ≈ 0.49 units down each frame.
			Vector3 acceleration = Physics.gravity * 3;
			playerCharacterController.Move(acceleration * Time.deltaTime);
		}

		if(IsJump)
		{
			// Moves one full unit along forward each frame while IsJump is set, with no frame-time
			// scaling.
			playerCharacterController.Move(transform.forward);
		}

		if(isStartedRunning)
		{
			// Each Lerp closes a deltaTime fraction of the gap. From volume 0.5 at a 0.02 s frame
			// the run fade gives 0.5 − 0.3 × 0.02 = 0.494.
			GameObject soundManager = SoundManager.Instance.gameObject;
			if(soundManager.GetComponent<AudioSource>().volume >= 0.2f)
			{
				soundManager.GetComponent<AudioSource>().volume = Mathf.Lerp( soundManager.GetComponent<AudioSource>().volume, 0.2f, Time.deltaTime);
			}
		}
		if(isStartedIdle)
		{
			GameObject soundManager = SoundManager.Instance.gameObject;
			if(soundManager.GetComponent<AudioSource>().volume < 0.5f)
			{
				soundManager.GetComponent<AudioSource>().volume = Mathf.Lerp( soundManager.GetComponent<AudioSource>().volume, 0.5f, Time.deltaTime);
			}
		}

		//Empty body movement
		if(changeEmptyBody == true)
		{
			// Vector3 != uses Unity's approximate equality, so easing stops once close enough.
			// Each frame closes a 2 × deltaTime share of the remaining gap, about 3.3 percent at
			// 60 fps.
			if(emptyBody.transform.localPosition != emptyBodyAttackingPosition)
			{
				emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition,emptyBodyAttackingPosition, Time.deltaTime*2);
			}
		}
		else if ( changeEmptyBody == false)
		{
			if(emptyBody.transform.localPosition != emptyBodyOriginalPosition)
			{
				emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition,emptyBodyOriginalPosition, Time.deltaTime*2);
			}
		}
	}

	#endregion Start and FiexedUpdate

	#region PlayerMovement

	//Null reference check for support animal
	public void supportAnimalCheck()
	{
		// Looks up support animals by tag only for slots UserPrefs enables.
		if (UserPrefs.supportAnimal1 == true)
		{
			supportAnimal1 = GameObject.FindWithTag ("SupportPlayer1");
			supportController1 = supportAnimal1.GetComponent<SupportController>();
		}
		
		if (UserPrefs.supportAnimal2 == true)
		{
			supportAnimal2 = GameObject.FindWithTag ("SupportPlayer2");
			supportController2 = supportAnimal2.GetComponent<SupportController>();
		}
	}

	//Null reference check for mated support animal
	public void supportMatedAnimalCheck(int child_ID)
	{
		
		// Same lookup keyed by child_ID instead of UserPrefs: 1 fills the first slot, 2 the
		// second, and any other value changes nothing.
		if (child_ID.Equals(1))
		{
			supportAnimal1 = GameObject.FindWithTag ("SupportPlayer1");
			supportController1 = supportAnimal1.GetComponent<SupportController>();
		}
		
		if (child_ID.Equals(2))
		{
			supportAnimal2 = GameObject.FindWithTag ("SupportPlayer2");
			supportController2 = supportAnimal2.GetComponent<SupportController>();
		}
	}
	
	//Check if the player is above a certain height
	void playerHeightCheck()
	{
		if (playerTransform.position.y > 1)
		{
			if(isAboveGround == false)
			{
			}
				
		}
	}

	//Character movement coordinated with the joystick
	void playerMovement()
	{
		//Turn on idle
		if (joyStick.position.y > -0.1f && joyStick.position.y < 0.05f)
		{
			// Joystick y falls into three bands: idle for −0.1 < y < 0.05, forward above 0.05 and
			// backward below −0.1. Exactly 0.05 or −0.1 matches no branch, so the player neither
			// moves nor switches animation. The idle animation is only set when leaving another
			// state.
			if(playerAnim.GetBool("IsIdle") == false)
            {
	            idleAnimation();
                setSupportWalk();
				// The sound state is changed only on the first idle step after running, not on
				// every idle step.
				if(isStartedIdle == false)
				{
					isStartedRunning = false;
					isStartedIdle = true;
					GameManager.Instance.ChangeState(GameManager.SoundState.MUTERUNNING);
				}
            }
			HUDMenu.setPlayerRunStatus (false);
		}
		//Player Running and walking forward
		else if(joyStick.position.y > 0.05f)
		{
            // The first forward move logs a tutorial event once. If the tutorial is still at level
            // 0 and not done, it advances to level 1, saves prefs and shows the next tutorial
            // step.
            if( Constants.MoveFirstTime == false )
            {
                Constants.MoveFirstTime = true;
                SingeltonBase<GAManager>.Instance.LogDesignEvent( "Tutorial::MoveFoxFirstTime" );

                // if this was the last tutorial -> increment it to level 1 because it's done, 2 because it's already viewed
                if( UserPrefs.tutorialLevel == 0 && !UserPrefs.tutorialDone )
                {
                    UserPrefs.tutorialLevel++;
                    UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
                    UserPrefs.Save();
                    TutorialScript.instance.NextTut();
                }
            }

	        if(playerAnim.GetBool("IsLocomotion") == false)
	        {
	            locomotionAnimation();
	        }

	        // The remapped value only feeds the DirectionY blend parameter; the movement below
	        // uses raw y.
	        joystickForwardSpeed = UtilityFunctions.scale(0.1f,1f,0.6f,1f,joyStick.position.y);
	        playerAnim.SetFloat ("DirectionY", joystickForwardSpeed);

	        //Running
	        if (isRun == true)
	        {
				setSupportRun();
				changeEmptyBody = false;
				HUDMenu.setPlayerRunStatus (true);
	            // Moves along local forward scaled by y and runSpeed. For example, y = 0.8 with
	            // the wolf's 0.34 gives 0.272 units per fixed step.
	            Vector3 directionRun = new Vector3(0 , 0 , joyStick.position.y);
		        directionRun = transform.TransformDirection(directionRun);
		        directionRun *= runSpeed;
				playerCharacterController.Move(directionRun);
				// After Move, the transform is set directly to keep x in [−99, 2094] and z in
				// [−1200, 575]; y is left to the controller.
				playerTransform.position = new Vector3( Mathf.Clamp(playerTransform.position.x, -99, 2094), playerTransform.position.y,Mathf.Clamp(playerTransform.position.z,-1200,575));
				if(isStartedRunning == false )
				{
					isStartedRunning = true;
					isStartedIdle = false;
					GameManager.Instance.ChangeState(GameManager.SoundState.RUNNING);
				}
	        }
	        //Walking
	        else
	        {
				// Walking mirrors running with walkSpeed, and tells the support animals and the
				// HUD that the player walks.
				setSupportWalk();
				changeEmptyBody = false;
				HUDMenu.setPlayerRunStatus (false);
	            Vector3 directionWalk = new Vector3(0 , 0 , joyStick.position.y);
				directionWalk = transform.TransformDirection(directionWalk);
				directionWalk *= walkSpeed;
				playerCharacterController.Move(directionWalk);
				playerTransform.position = new Vector3( Mathf.Clamp(playerTransform.position.x, -99, 2094), playerTransform.position.y,Mathf.Clamp(playerTransform.position.z,-1200,575));
	        }
		}
		//Player moves backwards
		else if(joyStick.position.y < -0.1f)
		{
            if(playerAnim.GetBool("IsLocomotion") == false)
            {
                locomotionAnimation();
            }
			setSupportWalk();
			changeEmptyBody = false;
            // y is negative here, so the direction points backward. For example, y = −0.5 with
            // backWalkSpeed 0.15 moves 0.075 units back per step.
            joystickBackwardSpeed = UtilityFunctions.scale(-1f, -0.1f, 0f,0.4f, joyStick.position.y);
            playerAnim.SetFloat ("DirectionY", joystickBackwardSpeed);
			HUDMenu.setPlayerRunStatus (false);
			Vector3 directionBack = new Vector3(0 , 0 , joyStick.position.y);
			directionBack = transform.TransformDirection(directionBack);
			directionBack *= backWalkSpeed;
			playerCharacterController.Move(directionBack);
			playerTransform.position = new Vector3( Mathf.Clamp(playerTransform.position.x, -99, 2094), playerTransform.position.y,Mathf.Clamp(playerTransform.position.z,-1200,575));
		}

		//Player Turning
		if(!isAttack && !isEat && !isDig)
		{
			//Stand still
			if(((joyStick.position.x > -0.1f) && (joyStick.position.x < 0.1f) && (joyStick.position.y > -0.1f) && (joyStick.position.y < 0.05f)))
			{
				// Both axes in their dead zones (|x| < 0.1 and y in the idle band) restores idle,
				// without touching the sound latches.
				if(playerAnim.GetBool("IsIdle") == false)
                {
                    idleAnimation();
                    setSupportWalk();
                }

				HUDMenu.setPlayerRunStatus (false);
			}
			else if(((joyStick.position.x > -0.1f) && (joyStick.position.x < 0.1f) && (joyStick.position.y > 0.05f)))
			{
		        if(playerAnim.GetBool("IsLocomotion") == false)
		        {
		            locomotionAnimation();
		        }
	            // Only this straight-ahead branch writes DirectionX; the turn branches leave it at
	            // its last value.
	            playerAnim.SetFloat ("DirectionX", 0.5f);
			}
			//Turn Right
			else if(joyStick.position.x > 0.1f)
			{
		        // Turning does not depend on the y band, so with y in the idle band the player
		        // turns in place and locomotion plays.
		        if(playerAnim.GetBool("IsLocomotion") == false)
		        {
		            locomotionAnimation();
		        }

				joystickRightSpeed = UtilityFunctions.scale(0.1f,1f,0.5f,1f,joyStick.position.x);

				if(isRun == true)
				{
					setSupportRun();
					HUDMenu.setPlayerRunStatus (true);
					// Yaw per step is x × turn speed × step time. For example, x = 0.5 running at
					// 30 degrees per second and a 0.02 s step gives 0.3 degrees. Inside
					// FixedUpdate, Time.deltaTime returns the fixed step, so this matches the
					// other branches.
					playerTransform.Rotate(0, joyStick.position.x*runTurnSpeed*Time.deltaTime, 0);
				}
				else
				{
					setSupportWalk();
					HUDMenu.setPlayerRunStatus (false);
					playerTransform.Rotate(0, joyStick.position.x*walkTurnSpeed*Time.fixedDeltaTime, 0);
				}
			}
			//Turn Left
			else if(joyStick.position.x < -0.1f)
			{
		        if(playerAnim.GetBool("IsLocomotion") == false)
		        {
		            locomotionAnimation();
		        }

				joystickLeftSpeed = UtilityFunctions.scale(-1f,-0.1f,0f,0.5f,joyStick.position.x);

				if(isRun == true)
				{
					setSupportRun();
					HUDMenu.setPlayerRunStatus (true);
					// x is negative here, so the same formula turns left.
					playerTransform.Rotate(0, joyStick.position.x*runTurnSpeed*Time.fixedDeltaTime, 0);
				}
				else
				{
					setSupportWalk();
					HUDMenu.setPlayerRunStatus (false);
					playerTransform.Rotate(0, joyStick.position.x*walkTurnSpeed*Time.fixedDeltaTime, 0);
				}
			}
		}
	}
	
	//Trigger to collect the Attack/Stealth power ups
	void OnTriggerEnter(Collider other)
	{

		if(other.CompareTag("AttackBuffItem"))
		{
			// If no buff is active a new effect is spawned; otherwise the existing
			// AttackBuff-tagged object's timer is reset, so picking up another buff refreshes it
			// instead of stacking.
			if(Variables.isAttackBuff == false)
			{
				Instantiate(attackBuffEffect,playerTransform.position,attackBuffEffect.transform.rotation);
			}
			else
			{
				GameObject attackBuffGameobject = GameObject.FindWithTag("AttackBuff");
				attackBuffGameobject.GetComponent<AttackBuffEffectController>().resetAttackBuffTimer();
			}
			// The pickup's transform is handed to SpawnManager under powerUpID 0 before the pickup
			// is destroyed.
			PowerUpBO powerUpObject = new PowerUpBO();
			powerUpObject.powerUpID = 0;
			powerUpObject.powerUpPosition = other.transform.position;
			powerUpObject.powerUpRotation = other.transform.rotation;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpObject);
			Destroy(other.gameObject);
			//show animal unlock menu if it is not already shown
			if(GameObject.FindWithTag("LevelAnimalUnlock") == null)
			{
				// While a quest description is showing, the message is queued on
				// InstantiatePendingMenu with Menu_Num 0 instead of opening the menu now.
				Variables.animalUnlock = false;
				if ( GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive == true )
				{
					GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
					GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 0;
				}
				else
				{
					Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
					GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
				}
				
			}
		}

		if(other.CompareTag("StealthModeItem"))
		{
            // The count rises only below 5, but at the cap the pickup is still recorded under
            // powerUpID 1, given its effect and destroyed.
            if(UserPrefs.stealthCounter < 5)
            {
			    GameObject.FindWithTag ("Manager").GetComponent<StealthManager>().incrementStealhCount();
			    GameObject.FindWithTag ("Manager").GetComponent<StealthManager>().displatytStealthLabelCount();
            }
			//The player increments the stealth mode counter and now can use it
			PowerUpBO powerUpObject = new PowerUpBO();
			powerUpObject.powerUpID = 1;
			powerUpObject.powerUpPosition = other.transform.position;
			powerUpObject.powerUpRotation = other.transform.rotation;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpObject);
			Instantiate(Resources.Load("Effects/StealthEffect1"),other.transform.position,Quaternion.identity);
			Destroy(other.gameObject);
			//show animal unlock menu if it is not already shown
			if(GameObject.FindWithTag("LevelAnimalUnlock") == null)
			{
				Variables.animalUnlock = false;
				if ( GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive == true )
				{
					GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
					// Menu_Num 1 queues the stealth message, as 0 does for attack above.
					GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 1;
				}
				else
				{
					Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
					GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
				}
				
			}
		}
	}

	//Trigger to check if player is in water to calcualte the splash effect
	void OnTriggerStay(Collider other)
	{
		// Runs every physics step while inside water. Splashes need IsLocomotion on, spawn 0.08
		// above the player's position and come at most every 0.05 s running or 0.2 s walking.
		if (other.CompareTag ("WaterPlaneMesh"))
		{
			//Play water splash sound and particles if player is walking or running in water
			if(isRun== true && playerAnim.GetBool("IsLocomotion")== true)
			{
				if(waterSplashTimeStamp + waterSplashRunInterval < Time.time)
				{
					waterSplashTimeStamp = Time.time;
					Vector3 effectPosition = new Vector3(playerTransform.position.x , playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
					Instantiate(waterSplashEffect,effectPosition,Quaternion.identity);
				}
			}
			else if(isRun== false && playerAnim.GetBool("IsLocomotion")== true)
			{
				if(waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
				{
					waterSplashTimeStamp = Time.time;
					Vector3 effectPosition = new Vector3(playerTransform.position.x , playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
					Instantiate(waterSplashEffect,effectPosition,Quaternion.identity);
				}
			}

			// The splash sound plays only while running, at most every 1.2 s, on its own
			// timestamp.
			if(isRun == true && waterSplashSoundTimeStamp + waterSplashSoundPlayTime  < Time.time)
			{
				waterSplashSoundTimeStamp = Time.time;
				GameManager.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
		    }
		}
	}

	//Check the colliders for the changing the snow sounds
	void OnControllerColliderHit(ControllerColliderHit other)
	{
		// Only these three tags change isSnow; touching anything else keeps the previous surface.
		if(other.gameObject.CompareTag("SnowTerrain"))
		{
			isSnow = true;
		}
		else if(other.gameObject.CompareTag("GrassTerrain"))
		{
			isSnow = false;
		}
		else if(other.gameObject.CompareTag("WaterPlaneMesh"))
		{
			isSnow = false;
		} 	
    }	

	#endregion PlayerMovement

	#region PlayerEventMethods

	public bool getAttackStatus()
	{
		return isAttack;
	}

	/// <summary>
	/// Other scripts use these setters to end actions. FixedUpdate movement resumes once isAttack,
	/// isEat and isDig are all false.
	/// </summary>
	public void setAttackStatus(bool attackStatus)
	{
		isAttack = attackStatus;
	}

	public bool getDigStatus()
	{
		return isDig;
	}

	public void setDigStatus(bool digStatus)
	{
		isDig = digStatus;
	}

	public bool getEatStatus()
	{
		return isEat;
	}

	public void setEatStatus(bool eatStatus)
	{
		isEat = eatStatus;
	}

	/// <summary>
	/// Drinking is tracked in isDig, the same flag playerDrink sets, so this is the call that
	/// releases the player after drinking.
	/// </summary>
	public void setDrinkStatus(bool drinkStatus)
	{
		isDig = drinkStatus;
	}

	public float getHitTime()
	{
		return hitTime;
	}

	/// <summary>
	/// hitTime is only stored and returned here; Start sets it to 0.
	/// </summary>
	public void setHitTime(float time)
	{
		hitTime = time;
	}

	//Set support animals to walking speed
	void setSupportWalk()
	{
		// Only when the support animals were running do the controllers get setRun(false);
		// repeated calls while walking do nothing.
		if(isSupportRun == true)
		{
			isSupportRun = false;
			if (UserPrefs.supportAnimal1 == true)
			{
				supportController1.setRun(false);
			}
			
			if (UserPrefs.supportAnimal2 == true)
			{
				supportController2.setRun(false);
			}
		}
	}

	//Set support animals to running speed
	void setSupportRun()
	{
		// Counterpart of setSupportWalk: setRun(true) goes out only on the change from walking to
		// running.
		if(isSupportRun == false)
		{
			isSupportRun = true;
			if (UserPrefs.supportAnimal1 == true)
			{
				supportController1.setRun(true);
			}
			
			if (UserPrefs.supportAnimal2 == true)
			{
				supportController2.setRun(true);
			}
		}
		
		
	}
	
    //Set locomotion animations
    void locomotionAnimation()
    {
        // Each state helper writes the full set of state booleans so only its own is true
        // afterwards. IsDeath is not touched by any of them, only by deathAnimation.
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsLocomotion", true);
	    playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }
	
    //Set idle animations
    void idleAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsIdle", true);
        playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }

    //Set attack animations
    void attackAnimation(int type)
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
		// Type 3 always plays Attack3. Any other type picks Attack1 or Attack2 with equal odds,
		// since the integer Random.Range excludes its upper bound 2. playerAttack passes 0, 1 or
		// 2, so its attacks always take the random path.
		if (type == 3)
		{
			playerAnim.SetBool("IsAttack3", true);
			playerAnim.SetBool("IsAttack2", false);
			playerAnim.SetBool("IsAttack1", false);
		}
		else if(UnityEngine.Random.Range(0,2) == 0)
        {
			playerAnim.SetBool("IsAttack3", false);
            playerAnim.SetBool("IsAttack2", false);
            playerAnim.SetBool("IsAttack1", true);
        }
        else
        {
			playerAnim.SetBool("IsAttack3", false);
            playerAnim.SetBool("IsAttack1", false);
            playerAnim.SetBool("IsAttack2", true);
        }
    }

    //Set hit animations
    void hitAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", true);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }

    //Set eat animations
    void eatAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", true);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }

    //Set spray animations
    void sprayAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", true);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }

    //Set dig animations
    void digAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", true);
        playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", false);
    }
	
	//Special cinema cam playable animations
	public void playerSpecificAnimation()
	{
		// Writes the same parameters as yesAnimation, leaving only IsYes true.
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", true);
	}

    public void sleepAnimation()
    {
        playerAnim.SetBool("IsLocomotion", false);
        playerAnim.SetBool("IsAttack1", false);
        playerAnim.SetBool("IsAttack2", false);
        playerAnim.SetBool("IsAttack3", false);
        playerAnim.SetBool("IsIdle", false);
        playerAnim.SetBool("IsHit2", false);
        playerAnim.SetBool("IsEat", false);
        playerAnim.SetBool("IsSpray", false);
        playerAnim.SetBool("IsDig", false);
        playerAnim.SetBool("IsSleep", true);
		playerAnim.SetBool("IsYes", false);
    }
	
	public void yesAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool("IsSleep", false);
		playerAnim.SetBool("IsYes", true);
	}

    //Set Death animations
    public void deathAnimation()
    {
        // The isdead guard makes repeated calls do nothing, and the death sound state is only
        // changed if it is not already set.
        if (!isdead)
		{
			if(SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
			}
           	isdead = true;
            playerAnim.SetBool("IsLocomotion", false);
            playerAnim.SetBool("IsAttack1", false);
            playerAnim.SetBool("IsAttack2", false);
            playerAnim.SetBool("IsAttack3", false);
            playerAnim.SetBool("IsIdle", false);
            playerAnim.SetBool("IsHit2", false);
            playerAnim.SetBool("IsEat", false);
            playerAnim.SetBool("IsSpray", false);
            playerAnim.SetBool("IsDig", false);
            playerAnim.SetBool("IsDeath", true);
			SingeltonBase<AdsManager>.Instance.DisplayAd();
			SingeltonBase<GAManager>.Instance.LogDesignEvent( "Fox::Death" );
            // After the Animator switch an ad is shown, a death event is logged, and ResetGame
            // loads its fixed scene by name 4 seconds later.
            Invoke("ResetGame", 4f);
		}
    }

    //Get Death Status
    public bool getDeathStatus()
    {
		return isdead;
    }

    //Reset game when player dies
    void ResetGame()
    {
		//Reset the current level
        Application.LoadLevel("Wolf Sim Env_02");
    }

	//Set speed for heat mapping on the environment
	public void playerSpeed(float initialSpeed,float finalSpeed,float speedTransitionSpeed)
	{
		// Lerp runs from finalSpeed toward initialSpeed with t clamped to [0, 1], so small steps
		// stay near finalSpeed. For example, initial 1, final 0, deltaTime 0.02 and transition 5
		// give t = 0.1 and Speed 0.1, so isRun becomes false. The 0.5 cut matches the snow
		// particle checks.
		speedAdjust = Mathf.Lerp(finalSpeed,initialSpeed,Time.deltaTime * speedTransitionSpeed);
		playerAnim.SetFloat("Speed",speedAdjust);
		if(speedAdjust > 0.5f)
		{
			isRun = true;
		}
		else
		{
			isRun = false;
		}
	}

	//Get Hit from enemies
	public void getHit()
	{
		if (isdead == false)
		{
			// Records which of four Animator states was on, then switches to IsHit2. When movement
			// next runs, playerMovement restores idle or locomotion, because it sees IsIdle or
			// IsLocomotion false.
			if(playerAnim.GetBool("IsIdle") == true)
				previousState = 0;
			else if(playerAnim.GetBool("IsLocomotion") == true)
				previousState = 1;
			else if(playerAnim.GetBool("IsAttack1") == true)
				previousState = 2;
			else if(playerAnim.GetBool("IsAttack2") == true)
				previousState = 3;
			
			hitAnimation();			
			isHit = true;
			// Called by name through Invoke, so renaming movePreviousState breaks this call
			// without a compile error.
			Invoke("movePreviousState",0.8f);
		}
	}

	//Return to previous state after some time
	void movePreviousState()
	{
		// States 0 and 1 only clear isHit; 2 and 3 also clear isAttack, ending an attack
		// interrupted by the hit.
		if(previousState == 0)
		{
			isHit = false;
		}
		else if(previousState == 1)
		{
			isHit = false;
		}
		else if(previousState == 2)
		{
			isAttack = false;
			isHit = false;
		}
		else if(previousState == 3)
		{
			isAttack = false;
			isHit = false;
		}
	}

	//Player drink function
	public void playerDrink()
	{
		// Drinking reuses isDig and the dig animation; unlike playerDig it also refuses while
		// spraying and checks IsEat instead of IsDig.
		if( playerAnim.GetBool("IsEat") == false && isAttack == false  && isEat == false && isdead == false && isSpray == false && isDig == false)
		{
			isDig = true;
			digAnimation();
		}
	}

	//Player Eat
    public void playerEat()
    {
		if( playerAnim.GetBool("IsEat") == false && isEat == false && isAttack == false && isdead == false && isDig == false)
        {
			// Every collider in the 2.7-unit sphere is checked, not just the first. Each dead prey
			// match sets isEat, becomes attackedAnimal and gets eatAnimal, so with several bodies
			// in range each is eaten from and the last stays the target. Live prey is skipped.
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, eatRadius);
			for (int i = 0; i < hitColliders.Length; i++)
			{
				if(hitColliders[i].CompareTag("Type1Animal"))
				{
					if(Vector3.Distance(playerTransform.position,hitColliders[i].gameObject.transform.position) < 7)
					{	
						if(hitColliders[i].GetComponent<Type1NPCAnimalController>().getDeathStatus())
						{
							isEat = true;
							eatAnimation();
							attackCollide(hitColliders[i].gameObject);
							eatAnimal();
						}
					}
				}
				else if(hitColliders[i].CompareTag("Type2Animal"))
				{
					if(Vector3.Distance(playerTransform.position,hitColliders[i].gameObject.transform.position) < 7)
					{	
						if(hitColliders[i].GetComponent<Type2NPCAnimalController>().getDeathStatus())
						{
							isEat = true;
							eatAnimation();
							attackCollide(hitColliders[i].gameObject);
							eatAnimal();
						}
					}
				}
				else if(hitColliders[i].CompareTag("Type3Animal"))
				{
					if(Vector3.Distance(playerTransform.position,hitColliders[i].gameObject.transform.position) < 5)
					{	
						if(hitColliders[i].GetComponent<Type3NPCAnimalController>().getDeathStatus())
						{
							isEat = true;
							eatAnimation();
							attackCollide(hitColliders[i].gameObject);
							eatAnimal();
						}
					}
				}
                else if (hitColliders[i].CompareTag("DeadAnimal"))
                {
                    // Carrion and eatable objects must be closer than eatRadius. The 7-unit and
                    // 5-unit checks above only matter when they are smaller than the sphere
                    // radius.
                    if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < eatRadius)
                    {
                        isEat = true;
                        eatAnimation();
                        attackCollide(hitColliders[i].gameObject);
                        eatAnimal();
                    }
                } else if(hitColliders[i].CompareTag("Eatable")) {
                    // Eatable objects only start the eat flag and animation; no target is stored,
                    // so eatAnimal is not called.
                    if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < eatRadius)
                    {
                        isEat = true;
						eatAnimation();
                    }
                }
			}
            // A bear plays the eat animation even when nothing was found, but without setting
            // isEat, so movement is not locked.
            if( gameObject.name.Contains("PlayerBear") )
            {
                eatAnimation();
            }
        }
    }
    public void playerDig()
    {
		if( playerAnim.GetBool("IsDig") == false && isAttack == false  && isEat == false && isdead == false && isDig == false)
        {
			isDig = true;
			digAnimation();
		}
	}

	public void dustEffectOnDig ()
	{
	}

	//Player Attack
	public void playerAttack()
	{
        if (playerAnim.GetBool("IsAttack1") == false &&  
            playerAnim.GetBool("IsAttack2") == false &&
			isAttack == false && isEat == false && isdead == false && isSpray == false && isDig == false)
        {
			isAttack = true;
			int type = 0;
			// The sphere is centred one unit ahead, since transform.forward has length 1, with
			// radius 6. Every match overwrites attackedAnimal, so the last collider returned is
			// the one deliverAttack hits. Support animals are handed each match in turn.
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position + transform.forward, attackRadius);
			
			for(int i = 0; i < hitColliders.Length; i++)
			{
				if(hitColliders[i].CompareTag("Type1Animal"))
				{
					type = 1;
					attackCollide(hitColliders[i].gameObject);
					setSupportAttackTarget(hitColliders[i].gameObject);
				}
				else if(hitColliders[i].CompareTag("Type2Animal"))
				{
					type = 2;
					attackCollide(hitColliders[i].gameObject);
					setSupportAttackTarget(hitColliders[i].gameObject);

					if(hitColliders[i].name.Contains("Anaconda"))
					{
						attackCollide(hitColliders[i].gameObject);
						setSupportAttackTarget(hitColliders[i].gameObject);
					}
				}
				else if(hitColliders[i].CompareTag("Type3Animal"))
				{
					// Type 3 animals use the type 1 animation choice and are only targeted within
					// 5 units of the player; other tags use the whole sphere.
					type = 1;
					if(Vector3.Distance(playerTransform.position,hitColliders[i].gameObject.transform.position) < 5)
					{
						attackCollide(hitColliders[i].gameObject);
						setSupportAttackTarget(hitColliders[i].gameObject);
					}
				}
				else if(hitColliders[i].CompareTag("Cage"))
				{
					attackCollide(hitColliders[i].gameObject);
					// Cage hits set a shared Variables flag as well as the target.
					Variables.isAttackCage = true;
				}
			}

			attackAnimation(type);

			// isAttack was set before the search and is cleared after 0.1 s for playerID 0 or 0.6
			// s otherwise, which also lets FixedUpdate move the player again.
			if(UserPrefs.playerID == 0)
				Invoke("isAttackFalse",0.1f);
			else
            	Invoke("isAttackFalse",0.6f);
        }
    }

	//Support animals change targets if player selects attack target
	void setSupportAttackTarget(GameObject enemy)
	{
		if (UserPrefs.supportAnimal1 == true)
		{
			supportController1.setAttackTarget(enemy);
		}
		
		if (UserPrefs.supportAnimal2 == true)
		{
			supportController2.setAttackTarget(enemy);
		}
	}

    //Invoked to allow switching between multiple attacks
    void isAttackFalse()
    {
        // Called by name through Invoke in playerAttack, so renaming it breaks that call without a
        // compile error.
        isAttack = false;
    }

    //Invoked to allow switching between multiple eats
    void isEatFalse()
    {
        isEat = false;
    }

    void isDigFalse()
    {
        isDig = false;
    }

    void attackCollide(GameObject animal)
    {
		// Stores the target shared by eatAnimal, deliverAttack and bloodSplatter. It is only
		// overwritten, never cleared, so they act on the last target found.
		attackedAnimal = animal;
    }

	//Player eats animal
	public void eatAnimal()
	{
		// Dispatches bodyBeingEaten by tag; a target with any other tag, such as Cage, is ignored.
		if( attackedAnimal != null && isdead == false)
		{
			if(attackedAnimal.CompareTag("Type1Animal"))
			{
				attackedAnimal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.CompareTag("Type2Animal"))
			{
				attackedAnimal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.CompareTag("Type3Animal"))
			{
				attackedAnimal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.CompareTag("DeadAnimal"))
			{
				attackedAnimal.GetComponent<CarrionController>().bodyBeingEaten();
			}
		}
	}
	
	public void digAnimal()
	{
	}

    //Player attacks animal
    public void deliverAttack()
    {
		// Applies the hit set up by playerAttack. The target's Animator must not be in IsDeath,
		// and the target must be within 12 units, which is larger than the 6-unit attack sphere.
		// This check reads an Animator on every target, cages included.
		if( attackedAnimal != null && isdead == false)
		{
			if( attackedAnimal.GetComponent<Animator>().GetBool("IsDeath") == false )
			{
				if(Vector3.Distance(playerTransform.position,attackedAnimal.transform.position) < 12)
				{
					// Set for any live target in range, cages included, so emptyBody eases toward
					// the attacking position until the player moves.
					changeEmptyBody = true;


					if(attackedAnimal.CompareTag("Type1Animal"))
					{
						// The claw effect spawns 0.3 above the target and the blood at its
						// position.
						Vector3 clawEffectPosition = new Vector3(attackedAnimal.transform.position.x,attackedAnimal.transform.position.y + 0.3f,attackedAnimal.transform.position.z);
						Instantiate(bloodEffect,attackedAnimal.transform.position,Quaternion.identity);
						Instantiate(clawEffect,clawEffectPosition,Quaternion.Euler(0,90,0));
                        // A Type1-tagged object without Type1NPCAnimalController is hit through
                        // MeatSnatchAnimalController instead.
                        if (attackedAnimal.GetComponent<Type1NPCAnimalController>() != null)
                        {
                            attackedAnimal.GetComponent<Type1NPCAnimalController>().getHit(0, 0);
                        }
                        else
                        {
                            attackedAnimal.GetComponent<MeatSnatchAnimalController>().getHit(0, 0);
                        }
					}

					if(attackedAnimal.CompareTag("Type2Animal"))
					{
						Vector3 clawEffectPosition = new Vector3(attackedAnimal.transform.position.x,attackedAnimal.transform.position.y + 0.3f,attackedAnimal.transform.position.z);
						Instantiate(bloodEffect,attackedAnimal.transform.position,Quaternion.identity);
						Instantiate(clawEffect,clawEffectPosition,Quaternion.Euler(0,90,0));
						attackedAnimal.GetComponent<Type2NPCAnimalController>().getHit(0,0);
					}

					if(attackedAnimal.CompareTag("Type3Animal"))
					{
						Vector3 clawEffectPosition = new Vector3(attackedAnimal.transform.position.x,attackedAnimal.transform.position.y + 0.3f,attackedAnimal.transform.position.z);
						Instantiate(bloodEffect,attackedAnimal.transform.position,Quaternion.identity);
						Instantiate(clawEffect,clawEffectPosition,Quaternion.Euler(0,90,0));
						attackedAnimal.GetComponent<Type3NPCAnimalController>().getHit(0,0);
					}

					if(attackedAnimal.CompareTag("Cage"))
					{
						attackedAnimal.GetComponent<CageController>().getHit();
					}
				}
			}				
		}
    }

	public void bloodSplatter()
	{
		if( attackedAnimal != null)
		{
			Instantiate(bloodEffect,attackedAnimal.transform.position,Quaternion.identity);
		}
	}

    public void SleepEffect()
    {
        // Applies sleep stats through EventHandler, stamps SleepController.timeStamp and shows a
        // congratulations menu destroyed after 5 seconds.
        GameObject.FindGameObjectWithTag("Manager").GetComponent<EventHandler>().setPlayerStatsOnSleep();
        SleepController.timeStamp = Time.time;
		GameObject congratulationsSleepObject = (GameObject) Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
		Destroy(congratulationsSleepObject,5f);
        DayNightController dayNightManager = GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>();
		// Flips the day cycle: Day, Dawn or Dusk go to night, Night goes to day, and any other
		// phase stays as it is.
		if(dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Day)
               || dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Dawn)
               || dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Dusk))
		{
			dayNightManager.SetNight();
		}
		else if(dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Night))
		{
			dayNightManager.SetDay();
		}
		// The sleep effect spawns 0.5 above the player's position.
		Vector3 effectHeight = new Vector3(playerTransform.position.x,playerTransform.position.y + 0.5f,playerTransform.position.z);
        Instantiate(sleepEffect,effectHeight,sleepEffect.transform.rotation);
    }

	public void PlayHitSound()
	{
        GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}

	public void setJumpFalse()
	{
		// Ends the jump push in Update and lets FixedUpdate move the player again.
		isJump = false;
	}

	public void deliverAttackType2()
	{
	}
	
	public void deliverAttackType1()
	{
	}


	//Show snow particles on running
	public void showFrontSnowOnRun()
	{
		// Snow particles need both a snow surface from OnControllerColliderHit and Speed above
		// 0.5, the same cut playerSpeed uses for isRun.
		if(isSnow == true)
		{
			if(playerAnim.GetFloat("Speed")> 0.5f)
			{
				snowEffectFront.Play();
			}
		}
	}
	
	public void showBackSnowOnRun()
	{
		if(isSnow == true)
		{
			if(playerAnim.GetFloat("Speed")> 0.5f)
			{
				snowEffectBack.Play();
			}
		}
	}

	public void PlayRunSound()
	{
	}

	public void StopRunSound()
	{
	}

	public void playBearSound()
	{
	}

	#endregion PlayerEventMethods
}
