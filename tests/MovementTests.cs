/*
 * End-to-end tests of the player's movement and actions. Each test starts the scene with chosen
 * saved preferences (animal, companions, control setting), then drives the game with command
 * lines: stick input, waits, and messages sent to named objects. It checks positions, animator
 * flags, on-screen text, logged lines and object counts. The helpers look objects up again on
 * every call, so they always read the scene that is currently loaded. WalkTo turns and walks the
 * player onto trigger spots, and most action tests rely on it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MovementTests
{
	/// <summary>
	/// Finds the tagged player on each access instead of caching it, so it follows whatever scene
	/// World.Start last loaded.
	/// </summary>
	static Transform Player { get { return GameObject.FindWithTag ("Player").transform; } }
	static Animator Anim { get { return GameObject.FindWithTag ("Player").GetComponent<Animator> (); } }
	/// <summary>
	/// Counts every scene object with exactly this name, for example spawned copies named
	/// "...(Clone)".
	/// </summary>
	static int Count (string name) { return Host.SceneObjects ().Count (g => g.name == name); }
	static float Fill (string bar) { return GameObject.Find (bar).GetComponent<Image> ().fillAmount; }
	static float Music { get { return GameObject.Find ("SoundManager").GetComponent<AudioSource> ().volume; } }

	/// <summary>
	/// The callback runs after World.Start has reset static state and made a fresh save folder, but
	/// before the scene loads. Preferences set earlier would be wiped by that reset.
	/// </summary>
	static void Start (int animal = 0, bool companions = false, int controls = 2)
	{
		World.Start (() => {
			UserPrefs.playerID = animal;
			UserPrefs.accelerometerFactor = controls;
			UserPrefs.supportAnimal1 = UserPrefs.supportAnimal2 = companions;
			UserPrefs.Save ();
		});
		World.CloseTutorial ();
	}

	/// <summary>Turns with the stick towards (x, z), then walks there at the given speed (units per second) and lets go.</summary>
	static void WalkTo (float x, float z, float speed = 7.5f)
	{
		// Target height is 0. The vector also holds minus the player's height, so the walking time
		// is only exact on the ground.
		Vector3 d = new Vector3 (x, 0, z) - Player.position;
		// Atan2(x, z) gives the heading in degrees, measured from +z towards +x, which is how the
		// yaw is measured. Subtracting the current yaw leaves the turn still needed.
		float turn = (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI) - Player.eulerAngles.y;
		// Wraps the turn into [-180, 180). The heading lies in [-180, 180] and the yaw in [0,
		// 360), so adding 540 keeps the left side of C#'s % non-negative. Example: heading -90
		// with yaw 270 gives -360, then (180 % 360) - 180 = 0.
		turn = (turn + 540) % 360 - 180;
		// Assumes a full sideways stick turns at 25 degrees per second. Example from the origin
		// facing +z towards (-20, 0): "stick -1 0" for 3.6 s, then 20 / 7.5 ≈ 2.67 s forward, then
		// release.
		World.Run ("stick " + Math.Sign (turn) + " 0", "wait " + Math.Abs (turn) / 25, "stick 0 1", "wait " + d.magnitude / speed, "stick 0 0", "wait 0.1");
	}

	[Fact]
	public void StickWalksTurnsAndIdles ()
	{
		Start ();
		World.Run ("stick 0 1", "wait 1");
		// One second at full stick covers about 7.4 units, which is the walk speed behind WalkTo's
		// default of 7.5.
		Assert.InRange (Player.position.z, 7.2f, 7.6f);
		// Half a second backwards brings z down to about 3.5. A sideways stick then turns in
		// place: z stays put while the yaw reaches about 25 degrees.
		World.Run ("stick 0 -1", "wait 0.5", "stick 1 0", "wait 1");
		Assert.InRange (Player.position.z, 3.3f, 3.8f);
		Assert.InRange (Player.eulerAngles.y, 24, 26);
		// Two seconds turning left carries the yaw past zero to about -25 degrees, so the short
		// walk forward drifts to negative x.
		World.Run ("stick -1 0", "wait 2", "stick 0 1", "wait 0.5", "stick 0 0", "wait 0.5");
		Assert.True (Player.position.x < -1);
		Assert.True (Anim.GetBool ("IsIdle"));
		Assert.Equal (GameManager.SoundState.MUTERUNNING, GameManager.Instance.GetSoundState ());
		// The first move is logged exactly once and raises the saved tutorial level to 1.
		Assert.Equal (1, World.Logs ("GA Design: Tutorial::MoveFoxFirstTime"));
		Assert.Equal (1, PreviewLabs.PlayerPrefs.GetInt ("tutorialLevel"));
		Assert.Empty (Host.errors);
	}

	[Fact]
	public void BearWalksSlowerAndStaysInsideTheLevelOnTheGround ()
	{
		Start (1);
		World.Run ("stick 0 1", "wait 1");
		// The bear covers about 6.4 units a second, against about 7.4 for the default animal.
		Assert.InRange (Player.position.z, 6.2f, 6.6f);
		Player.position = new Vector3 (-98, 5, 574);
		World.Run ("stick -1 1", "wait 1");
		// Starting 5 units up near one corner and pushing outwards ends exactly on (-99, 0, 575):
		// the position is held inside the level at ground height.
		Assert.True (Player.position == new Vector3 (-99, 0, 575));
		Assert.True (GameObject.FindWithTag ("Player").GetComponent<CharacterController> ().isGrounded);
		Player.position = new Vector3 (2093, 0, -1199);
		World.Run ("stick 0 -1", "wait 3");
		// Three seconds backwards from z -1199 stop at exactly -1200, the opposite bound.
		Assert.Equal (-1200, Player.position.z);
	}

	[Fact]
	public void RunButtonRunsUntilReleased ()
	{
		Start (0, true);
		World.Run ("send Manager OnRunDown", "stick 0 1", "wait 1");
		// Running covers about 16.5 units in a second, more than twice the walk.
		Assert.InRange (Player.position.z, 16, 17);
		Assert.True (World.Logged ("Sound: RUNNING (loop)"));
		Assert.InRange (Music, 0.28f, 0.34f);
		Assert.Equal (1f, GameObject.Find ("SupportPlayerWolf1").GetComponent<Animator> ().GetFloat ("Speed"));
		Assert.True (World.Shown ("RunStatus: Running"));
		World.Run ("send Manager OnRunUp", "wait 1");
		// After the button is released, the next second adds walking distance only: about 16.5 +
		// 7.4 ≈ 24.
		Assert.InRange (Player.position.z, 23, 25);
		Assert.False (World.Shown ("RunStatus"));
		Assert.Equal (0f, GameObject.Find ("SupportPlayerWolf2").GetComponent<Animator> ().GetFloat ("Speed"));
		World.Run ("send Manager OnRunDown", "wait 3");
		// Here the run button stays held and is never released.
		float low = Music;
		World.Run ("stick 0 0", "wait 2");
		Assert.InRange (low, 0.2f, 0.25f);
		// Volume drops further the longer the player runs (0.2 to 0.25 after 3 s). It rises to 0.4
		// to 0.5 once the stick is let go, even with the button still held.
		Assert.InRange (Music, 0.4f, 0.5f);
		Assert.Equal (GameManager.SoundState.MUTERUNNING, GameManager.Instance.GetSoundState ());
	}

	[Fact]
	public void CompanionsFollowTheirSlotsAndComeBack ()
	{
		// A control setting other than 2 still drives the player and the companions by the stick.
		Start (0, true, 1);
		Transform c1 = GameObject.Find ("SupportPlayerWolf1").transform, c2 = GameObject.Find ("SupportPlayerWolf2").transform;
		World.Run ("stick 0 1", "wait 1");
		Assert.True (c1.GetComponent<Animator> ().GetBool ("IsLocomotion"));
		Assert.InRange (c1.position.z, 2, 4);
		// Precision 1 compares to one decimal place: companion 1 keeps to x -2 on the left and
		// companion 2 to x 2 on the right.
		Assert.Equal (-2, c1.position.x, 1);
		Assert.Equal (2, c2.position.x, 1);
		float z = c1.position.z;
		World.Run ("stick 0 0.6", "wait 1");
		// A stick at 0.6 moves the companion only about 4 units a second.
		Assert.InRange (c1.position.z - z, 4, 4.3f);
		World.Run ("stick 0 0", "wait 1");
		Assert.True (c1.GetComponent<Animator> ().GetBool ("IsIdle"));
		Assert.True (Vector3.Distance (c2.position, Player.position + new Vector3 (2, 0, -2)) <= 2);
		Player.position = new Vector3 (0, 0, 100);
		World.Run ("wait 0.1");
		// After the player is teleported 100 units ahead, the companions sit exactly 4 units
		// behind within 0.1 s, instead of walking the gap.
		Assert.True (c1.position == new Vector3 (-2, 0, 96) && c2.position == new Vector3 (2, 0, 96));
	}

	[Fact]
	public void DiggingABurrowEndsInCongratulations ()
	{
		Start ();
		// A second burrow is cloned away from the spot at (-20, 0).
		UnityEngine.Object.Instantiate (GameObject.Find ("Burrow"), new Vector3 (-60, 0, 0), Quaternion.identity);
		// With WalkTo's roughly 6.4 s this makes over ten seconds from the start, which the dig
		// panel needs (see the next test).
		World.Run ("wait 5");
		WalkTo (-20, 0);
		Assert.True (World.Shown ("DigButtonPanel"));
		World.Run ("send Manager OnDigDown", "wait 1");
		Assert.True (Anim.GetBool ("IsDig"));
		Assert.True (World.Logged ("Sound: DIGSOUND"));
		Assert.Equal (1, Count ("WaterSurfaceSplash(Clone)"));
		// The bar drains about a third per second, so it empties near 3 s. The next 2.1 s wait
		// finishes the dig.
		Assert.InRange (Fill ("DigProgressBar"), 0.64f, 0.68f);
		World.Run ("wait 2.1");
		Assert.False (World.Shown ("DigButtonPanel"));
		Assert.True (World.Shown ("CongratulationsMenu(Clone)"));
		float x = Player.position.x;
		// The stick is pushed while dig is still held, then released. Afterwards the player must
		// have moved more than 3 units towards -x, the way WalkTo left them facing.
		World.Run ("stick 0 1", "wait 0.5", "send Manager OnDigUp", "wait 5");
		Assert.True (Player.position.x < x - 3);
		Assert.False (World.Shown ("CongratulationsMenu(Clone)"));
		Assert.Equal (0, Count ("WaterSurfaceSplash(Clone)"));
	}

	[Fact]
	public void DigWaitsTenSecondsAndRefillsWhenLetGoEarly ()
	{
		Start ();
		WalkTo (-20, 0);
		Assert.False (World.Shown ("DigButtonPanel"));
		// At the spot after about 6.4 s the panel stays hidden. Stepping away and back adds 5.1 s,
		// about 11.5 s in all, and the panel then appears.
		World.Run ("stick 0 -1", "wait 1", "stick 0 0", "wait 3", "stick 0 1", "wait 1", "stick 0 0", "wait 0.1");
		Assert.True (World.Shown ("DigButtonPanel"));
		World.Run ("send Manager OnDigDown", "wait 1", "send Manager OnDigUp", "wait 0.1");
		// Letting go after one second refills the bar to full and removes the splash.
		Assert.Equal (1f, Fill ("DigProgressBar"));
		Assert.Equal (0, Count ("WaterSurfaceSplash(Clone)"));
		World.Run ("stick 0 1", "wait 1");
		Assert.False (World.Shown ("DigButtonPanel"));
	}

	[Fact]
	public void BearEatsAFishWhileDigging ()
	{
		Start (1);
		World.Get<EventHandler> ("Manager").playerHealthDown (50);
		World.Run ("wait 5");
		// The bear's slower speed is passed in, so the timed walk still ends on the spot.
		WalkTo (-20, 0, 6.5f);
		World.Run ("send Manager OnDigDown", "wait 1.3");
		Assert.Equal ("Jaw", GameObject.Find ("fish1(Clone)").transform.parent.name);
		Assert.True (World.Shown ("HealthBar: 80%"));
		World.Run ("wait 4");
		Assert.Equal (0, Count ("fish1(Clone)"));
		// The fish reappears at the player's own position for eating, and after 10 s it is gone
		// again.
		World.Run ("send Manager OnDigUp", "send btn_Fish OnBtnClick");
		Assert.True (Anim.GetBool ("IsEat"));
		Assert.True (Player.position == GameObject.Find ("fish1(Clone)").transform.position);
		World.Run ("wait 10");
		Assert.Equal (0, Count ("fish1(Clone)"));
	}

	[Fact]
	public void DrinkingHoldsThePlayerUntilLetGo ()
	{
		Start ();
		UnityEngine.Object.Instantiate (GameObject.Find ("Pool"), new Vector3 (-60, 0, -20), Quaternion.identity);
		World.Run ("wait 2");
		// Heading -135 degrees gives 5.4 s of turning plus about 3.8 s of walking. Together with
		// the 2 s wait, the drink panel's ten seconds have passed.
		WalkTo (-20, -20);
		Assert.True (World.Shown ("DrinkButtonPanel"));
		Vector3 at = Player.position;
		World.Run ("send Manager OnDrinkDown", "stick 0 1", "wait 1");
		Assert.True (Anim.GetBool ("IsDig"));
		Assert.True (World.Logged ("Sound: WATERSPLASHSOUND"));
		Assert.InRange (Fill ("DrinkProgressBar"), 0.98f, 0.99f);
		// Holding the stick forward while drinking leaves the position unchanged.
		Assert.True (at == Player.position);
		World.Run ("send Manager OnDrinkUp", "wait 0.6");
		// The stick is still forward, so releasing drink lets the player move off at once.
		Assert.True (Vector3.Distance (at, Player.position) > 3);
		Assert.False (World.Shown ("DrinkButtonPanel"));
	}

	[Fact]
	public void EmptyDrinkBarWaitsTenSeconds ()
	{
		Start ();
		World.Run ("wait 2");
		WalkTo (-20, -20);
		GameObject.Find ("DrinkProgressBar").GetComponent<Image> ().fillAmount = 0.01f;
		// After the nearly empty bar runs out, stepping away and back within 2.1 s does not bring
		// the panel back.
		World.Run ("send Manager OnDrinkDown", "wait 1", "send Manager OnDrinkUp", "stick 0 -1", "wait 1", "stick 0 1", "wait 1", "stick 0 0", "wait 0.1");
		Assert.False (World.Shown ("DrinkButtonPanel"));
		World.Run ("stick 0 -1", "wait 1", "stick 0 0", "wait 7", "stick 0 1", "wait 1", "stick 0 0", "wait 0.1");
		// About 11.2 s after letting go, the panel is back with a full bar.
		Assert.True (World.Shown ("DrinkButtonPanel"));
		Assert.Equal (1f, Fill ("DrinkProgressBar"));
	}

	[Fact]
	public void SleepingTurnsDayToNightAndRestores ()
	{
		Start ();
		World.Get<EventHandler> ("Manager").playerHealthDown (50);
		WalkTo (20, -20);
		World.Run ("send Manager onSleepBtnClick");
		Assert.True (Anim.GetBool ("IsSleep"));
		World.Run ("wait 2.1");
		// A 2.1 s sleep switches the phase to night. Sleeping again later switches it back to day.
		Assert.Equal (DayNightController.DayPhase.Night, World.Get<DayNightController> ("DayNightManager").currentPhase);
		Assert.True (GameObject.Find ("NightEffect").activeSelf);
		Assert.True (World.Shown ("HealthBar: 100%"));
		Assert.True (World.Shown ("CongratulationsMenu(Clone)"));
		Assert.Equal (1, Count ("SleepEffect(Clone)"));
		Assert.False (World.Shown ("SleepButtonPanel"));
		World.Run ("wait 5");
		Assert.False (World.Shown ("CongratulationsMenu(Clone)"));
		World.Run ("wait 5", "send Manager onSleepBtnClick", "wait 2.1");
		Assert.Equal (DayNightController.DayPhase.Day, World.Get<DayNightController> ("DayNightManager").currentPhase);
	}

	[Fact]
	public void SleepButtonOutsideShowsTheHint ()
	{
		Start ();
		MateManager mates = World.Get<MateManager> ("Manager");
		World.Run ("send Manager onSleepBtnClick", "wait 0.1");
		Assert.True (World.Shown ("SleepText: Find a sleeping place"));
		// Only the sleep hint shows; neither mate text is active.
		Assert.False (mates.mateExperienceText.activeSelf || mates.mateFindText.activeSelf);
		Assert.False (Anim.GetBool ("IsSleep"));
		World.Run ("wait 3");
		Assert.False (World.Shown ("SleepText"));
		Assert.True (World.Shown ("SleepButtonPanel"));
	}

	[Fact]
	public void SabertoothJumpsFromTheJumpTrigger ()
	{
		Start (2);
		WalkTo (-40, -20);
		Assert.True (World.Shown ("PlayerSpecificButtonPanel"));
		float x = Player.position.x;
		World.Run ("send btn_PlayerSpecific onBtnClick", "wait 0.1");
		Assert.True (Anim.GetBool ("IsYes"));
		World.Run ("wait 1");
		// The jump carries the sabertooth 10 to 20 units towards -x in about a second.
		Assert.InRange (x - Player.position.x, 10, 20);
		Assert.False (World.Shown ("PlayerSpecificButtonPanel"));
		x = Player.position.x;
		World.Run ("wait 1");
		// With the stick released by WalkTo, the player stays still once the jump is over.
		Assert.Equal (x, Player.position.x);
	}

	[Fact]
	public void OnlyASabertoothGetsTheJump ()
	{
		Start ();
		WalkTo (-40, -20);
		Assert.False (World.Shown ("PlayerSpecificButtonPanel"));
		Vector3 at = Player.position;
		World.Run ("send btn_PlayerSpecific onBtnClick", "wait 0.5");
		// For the default animal the button click neither moves nor animates the player.
		Assert.Equal (at, Player.position);
		Assert.False (Anim.GetBool ("IsYes"));
	}

	[Fact]
	public void AttackBuffItemBuffsAndComesBack ()
	{
		Start ();
		WalkTo (40, 0);
		Assert.True (Variables.isAttackBuff);
		// While active, an object tagged AttackBuff is a child of the player.
		Assert.Equal (Player, GameObject.FindWithTag ("AttackBuff").transform.parent);
		InstantiatePendingMenu pending = World.Get<InstantiatePendingMenu> ("QuestDescription");
		Assert.True (pending.Unlock_menu);
		Assert.Equal (0, pending.Menu_Num);
		World.Run ("send QuestDescription onBtnClick", "wait 0.1");
		Assert.True (World.Shown ("lbl_LevelAnimalUnlock: Attack Power activated."));
		World.Run ("stick 0 1", "wait 1", "stick 0 0", "wait 30");
		// After 32 s the buff is still on; within 3 more seconds it ends and its object is gone.
		Assert.True (Variables.isAttackBuff);
		Transform item = GameObject.Find ("AttackBuffItem(Clone)").transform;
		float y = item.position.y;
		World.Run ("wait 3");
		Assert.False (Variables.isAttackBuff);
		Assert.Null (GameObject.FindWithTag ("AttackBuff"));
		// The item clone changing height shows that it has come back.
		Assert.NotEqual (y, item.position.y);
	}

	[Fact]
	public void SecondAttackItemRestartsTheBuff ()
	{
		Start ();
		World.Run ("send QuestDescription onBtnClick");
		WalkTo (40, 0);
		Assert.True (World.Shown ("lbl_LevelAnimalUnlock: Attack Power activated."));
		// Standing on the spot, the item comes back after 30 s and is taken again.
		World.Run ("wait 41");
		Assert.True (Variables.isAttackBuff);
		// Taking the item again gives exactly one AttackBuff object.
		Assert.Single (GameObject.FindGameObjectsWithTag ("AttackBuff"));
	}

	[Fact]
	public void StealthItemAddsOneUpToFive ()
	{
		Start ();
		WalkTo (-40, 0);
		Assert.Equal (1, PreviewLabs.PlayerPrefs.GetInt ("stealthCounter"));
		Assert.True (World.Shown ("lbl_StealthCount: 1"));
		Assert.Equal (1, Count ("StealthEffect1(Clone)"));
		Assert.Equal (1, World.Get<InstantiatePendingMenu> ("QuestDescription").Menu_Num);
		World.Run ("send QuestDescription onBtnClick", "wait 0.1");
		Assert.True (World.Shown ("lbl_LevelAnimalUnlock: Stealth Power +1."));
		// Five is the cap.
		UserPrefs.stealthCounter = 5;
		World.Run ("wait 31");
		// 31 s later the counter is still 5 and no StealthModeItem clone is in the scene.
		Assert.Equal (5, UserPrefs.stealthCounter);
		Assert.Equal (0, Count ("StealthModeItem(Clone)"));
	}

	[Fact]
	public void RunningKicksUpSnowAndSplashesInWater ()
	{
		Start (0, true);
		// The locomotion clip loops: its snow events come again and again, but only while running.
		World.Run ("stick 0 1", "wait 1.1");
		Assert.False (World.Logged ("Particles: SnowEffect1"));
		World.Run ("send Manager OnRunDown", "wait 1.3", "send Manager OnRunUp");
		// 1.3 s of running fires each snow event twice.
		Assert.Equal (2, World.Logs ("Particles: SnowEffect1"));
		Assert.Equal (2, World.Logs ("Particles: SnowEffect2"));
		Player.position = Vector3.zero;
		// The yaw is near 0, so the turn of 180 wraps to -180: 7.2 s of turning left, then about
		// 7.7 s of walking into the water.
		WalkTo (0, -58);
		// The player walks along x 0, so their splashes lie within 1 unit of it, while the
		// companions' splashes lie near x ±2.
		Assert.InRange (Splashes (true), 4, 5);
		Assert.NotEqual (0, Splashes (false));
		World.Run ("send Manager OnRunDown", "stick 0 0.3", "wait 1");
		Assert.InRange (Splashes (true), 15, 17);
		World.Run ("wait 1");
		Assert.InRange (Player.position.z, -70, -50);
		Assert.Equal (2, World.Logs ("Sound: WATERSPLASHSOUND"));
		// The snow count is unchanged, so running in water adds splashes and no snow.
		Assert.Equal (2, World.Logs ("Particles: SnowEffect1"));
	}

	/// <summary>The splashes of the last second: the player's (at x 0) or the companions'.</summary>
	static int Splashes (bool player) { return Host.SceneObjects ().Count (g => g.name == "WaterSplashEffect(Clone)" && Math.Abs (g.transform.position.x) < 1 == player); }

	[Fact]
	public void NoSnowOnGrass ()
	{
		Start ();
		// This spot is grass; running here logs no snow.
		Player.position = new Vector3 (60, 0, -70);
		World.Run ("send Manager OnRunDown", "stick 0 1", "wait 0.5");
		Assert.False (World.Logged ("Particles: SnowEffect1"));
	}
}
