/*
 * Exercises hunting, eating, companions, quests, experience levels, death and the deferred menus
 * in a simulated scene. Each test starts a scene with World.Start, optionally seeding saved values
 * first through a callback or Saved. It then drives the scene with World.Run commands and direct
 * calls such as updateQuest and saveExp. Results are checked on screen labels, components and the
 * Host log. The helper properties look objects up on every access.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class HuntingTests
{
	/// <summary>
	/// These are looked up on every use, so they still find live objects after
	/// Application.LoadLevel replaces the scene.
	/// </summary>
	static GameObject Player => GameObject.FindWithTag ("Player");
	/// <summary>
	/// The EventHandler on Manager owns the health bar and playerHealthDown.
	/// </summary>
	static EventHandler Hud => World.Get<EventHandler> ("Manager");
	static QuestManager Quests => World.Get<QuestManager> ("Manager");
	/// <summary>
	/// Unlock_menu flags a menu held back while the quest description is open, and Menu_Num picks
	/// it: 0 attack power, 1 stealth, 2 new animal, 3 level up, as the last test shows.
	/// </summary>
	static InstantiatePendingMenu Pending => World.Get<InstantiatePendingMenu> ("QuestDescription");

	static void Place (float x, float z)
	{
		// The position is set directly, bypassing movement, and the 0.1 s wait lets scripts see it
		// before the next command.
		Player.transform.position = new Vector3 (x, 0, z);
		World.Run ("wait 0.1");
	}

	/// <summary>Progress saved by an earlier game: the quest, the level and the points that level needs.</summary>
	static void Saved (int quest, int level, float expNeeded)
	{
		// The same keys are read back by the game at start, so setting them here stands for an
		// earlier session.
		PlayerPrefs.SetBool ("gameStarted", true);
		PlayerPrefs.SetInt ("currentQuest", quest);
		PlayerPrefs.SetInt ("currentExpLevel", level);
		PlayerPrefs.SetFloat ("expNeeded", expNeeded);
		// Flush commits the values before World.Start loads the scene that reads them.
		PlayerPrefs.Flush ();
	}

	[Fact]
	public void AttackReachesAType3PreyOnlyWithinFiveAndKillsIt ()
	{
		World.Start ();
		World.CloseTutorial ();
		Type3NPCAnimalController hare = World.Get<Type3NPCAnimalController> ("Hare");
		Place (-30, 9.5f);
		// From z 9.5 the hare is out of reach, so a whole blow leaves its health unchanged.
		World.Run ("send PlayerWolf playerAttack", "wait 1");
		Assert.Equal (25f, hare.health);
		Place (-30, 10.5f);
		World.Run ("send PlayerWolf playerAttack");
		// Moving away right after the blow starts also leaves the hare unhurt, so reach is checked
		// when the hit lands, not when the attack begins.
		Player.transform.position = new Vector3 (-30, 0, 2);
		World.Run ("wait 1");
		Assert.Equal (25f, hare.health);

		Place (-30, 10.5f);
		World.Run ("send PlayerWolf playerAttack");
		// The attack plays one of two animations, chosen by these two flags.
		Assert.True (Player.GetComponent<Animator> ().GetBool ("IsAttack1") || Player.GetComponent<Animator> ().GetBool ("IsAttack2"));
		World.Run ("wait 0.4");
		// About 0.4 s into the blow, the blood and claw effects have spawned.
		Assert.NotNull (GameObject.Find ("BloodSplat(Clone)"));
		Assert.NotNull (GameObject.Find ("ClawEffect(Clone)"));
		World.Run ("wait 1");
		Assert.True (hare.getDeathStatus ());
		Assert.True (hare.GetComponent<Animator> ().GetBool ("IsDeath"));
		Assert.True (World.Logged ("Sound: PREYDEATHSOUND"));
		// The body stays in the scene after death so it can be eaten.
		Assert.NotNull (GameObject.Find ("Hare"));
		World.Run ("send PlayerWolf playerAttack", "wait 0.4");
		// Hitting a dead hare spawns no blood.
		Assert.Null (GameObject.Find ("BloodSplat(Clone)"));
		// The hare is not the first quest's goal, so its counter stays at 0 / 1.
		Assert.Contains ("lbl_1: 0 / 1", World.Screen ());
		Assert.Empty (Host.errors);
	}

	[Fact]
	public void BlowsStrikeBackOnlyFromArmedPreyAndDoubleWithTheBuff ()
	{
		World.Start ();
		World.CloseTutorial ();
		Place (0, 10);
		World.Run ("send PlayerWolf playerAttack", "wait 1");
		// The deer does not strike back, so the health bar stays full.
		Assert.Equal (25f, World.Get<Type2NPCAnimalController> ("Deer").health);
		Assert.Equal (1f, Hud.healthBar.fillAmount);

		Type2NPCAnimalController wolf = World.Get<Type2NPCAnimalController> ("Wolf");
		// The attack buff is a static flag and applies from the next blow on.
		Variables.isAttackBuff = true;
		Place (30, 10);
		World.Run ("send PlayerWolf playerAttack", "wait 1");
		Assert.Equal (50f, wolf.health);
		// The wolf strikes back and takes a tenth of the health bar.
		Assert.Equal (0.9f, Hud.healthBar.fillAmount, 3);
		Assert.True (World.Logged ("Sound: PREYATTACKSOUND"));
		Assert.True (World.Logged ("Sound: HITSOUND"));

		// A direct getHit(1, 1) takes 10 from the wolf and does not hurt the player.
		wolf.getHit (1, 1);
		Assert.Equal (40f, wolf.health);
		Assert.Equal (0.9f, Hud.healthBar.fillAmount, 3);
	}

	[Fact]
	public void TwoGoalQuestNeedsBothKillsAndOthersCountNothing ()
	{
		World.Start ();
		World.CloseTutorial ();
		// Three updates finish the first three quests, and each completion plays one of the four
		// completion sounds counted below.
		foreach (string prey in new[] { "Deer", "Wolf", "Hare" })
			Quests.updateQuest (prey);
		// Closing the description before the next updates leaves the quest panel on quest 4.
		World.Run ("send QuestDescription onBtnClick", "wait 0.1");

		Quests.updateQuest ("Fox");
		// Quest 4 has two goals: the fox fills the first, and a wolf counts for nothing.
		Quests.updateQuest ("Wolf(Clone)");
		string screen = World.Screen ();
		Assert.Contains ("lbl_1: 1 / 1", screen);
		Assert.Contains ("lbl_2: 0 / 1", screen);
		Assert.Contains ("lbl_questNumber: Quest: 4 / 20", screen);

		// The cyclop fills the second goal, which moves the panel to quest 5 with a single buffalo
		// goal and no second label.
		Quests.updateQuest ("Cyclop");
		World.Run ("wait 0.1");
		screen = World.Screen ();
		Assert.Contains ("lbl_questNumber: Quest: 5 / 20", screen);
		Assert.Contains ("qdlbl_1: kill a Buffalo", screen);
		Assert.DoesNotContain ("lbl_2:", screen);
		Assert.Equal ("buffalo", World.Get<QuestUIListener> ("QuestPanel").image_1.sprite.name);
		Assert.Equal (0.5f, World.Get<CanvasGroup> ("QuestPanel").alpha);
		Assert.Equal (4, World.Logs ("Sound: QUESTCOMPLETIONSOUND"));
		// These are the totals after four quests.
		Assert.Equal (40, UserPrefs.totalCoins);
		Assert.Equal (200f, ExperienceManager.totalExpEarned);
	}

	[Fact]
	public void TheTwentiethQuestStartsTheCycleAgainWithMoreExperience ()
	{
		// Index 19 is the twentieth and last quest; level 12 and 793 experience points needed are
		// the saved progress.
		World.Start (() => Saved (19, 12, 793));
		Quests.updateQuest ("Elephant");
		Quests.updateQuest ("Buffalo");
		// After the last quest the index wraps to 0 and the iteration count rises to 1.
		Assert.Equal (0, ExperienceManager.currentQuest);
		Assert.Equal (1, UserPrefs.questIterations);
		Assert.Equal (800f, ExperienceManager.totalExpEarned);
		Assert.Contains ("lbl_questNumber: Quest: 1 / 20", World.Screen ());

		Quests.updateQuest ("Deer");
		// The first quest of the new cycle adds 40 experience.
		Assert.Equal (840f, ExperienceManager.totalExpEarned);
		// The saved quest index and iteration are written to PlayerPrefs at once.
		Assert.Equal (1, PlayerPrefs.GetInt ("currentQuest"));
		Assert.Equal (1, PlayerPrefs.GetInt ("questIterations"));
	}

	[Fact]
	public void LevelsRiseUnlockTheStagAndAreReadBackOnTheNextLoad ()
	{
		World.Start ();
		World.CloseTutorial ();
		Assert.Contains ("lbl_Level: 0", World.Screen ());
		// Damage first, so the full bar after levelling proves that a level-up restores health.
		Hud.playerHealthDown (50);
		// 300 points from level 0 climb four levels, one sound each, and reaching them unlocks the
		// stag.
		Hud.GetComponent<ExperienceManager> ().saveExp (300);
		Assert.Equal (4, World.Logs ("Sound: LEVELUPSOUND"));
		Assert.NotNull (GameObject.Find ("LevelUpEffect(Clone)"));
		Assert.Equal (1f, Hud.healthBar.fillAmount);
		Assert.NotNull (GameObject.Find ("Stag"));
		Assert.Equal (2, UserPrefs.remainingAnimalsToUnlock);
		// Menu_Num 3 is the level-up menu; after 2.1 s it becomes 2, the new-animal menu, still
		// pending while the description is open.
		Assert.Equal (3, Pending.Menu_Num);
		World.Run ("wait 2.1");
		Assert.Equal (2, Pending.Menu_Num);
		Assert.True (Pending.Unlock_menu);

		// Reloading the scene shows that level, experience and the unlocked stag were saved.
		Application.LoadLevel (GameScene.Name);
		World.Run ("wait 0.1");
		string screen = World.Screen ();
		Assert.Contains ("lbl_Level: 4", screen);
		Assert.Contains ("ExpBar: 30%", screen);
		Assert.NotNull (GameObject.Find ("Stag"));
		Assert.Null (GameObject.Find ("Lion"));
	}

	[Fact]
	public void LevelCompleteOpensAtOnceWhenTheDescriptionIsClosedAndUnlocksComeOnce ()
	{
		// With the stag already unlocked, the level-4 unlock has nothing new to give.
		World.Start (() => { UserPrefs.isStagUnlocked = true; UserPrefs.Save (); });
		World.CloseTutorial ();
		Assert.NotNull (GameObject.Find ("Stag"));
		// The description is closed first, so the level-complete menu opens at once and is not
		// deferred.
		World.Run ("send QuestDescription onBtnClick");
		Hud.GetComponent<ExperienceManager> ().saveExp (251);
		Assert.Equal (4, ExperienceManager.currentExpLevel);
		Assert.NotNull (GameObject.Find ("LevelComplete(Clone)"));
		World.Run ("wait 2.1");
		Assert.Null (GameObject.Find ("LevelAnimalUnlock(Clone)"));
		// The remaining count is not lowered a second time for the same animal.
		Assert.Equal (3, UserPrefs.remainingAnimalsToUnlock);
	}

	[Fact]
	public void LevelTwentyIsTheLast ()
	{
		World.Start (() => Saved (5, 19, 1638));
		ExperienceManager experience = Hud.GetComponent<ExperienceManager> ();
		// 5000 points from level 19 stop at the cap of 20 with a full bar.
		experience.saveExp (5000);
		Assert.Equal (20, ExperienceManager.currentExpLevel);
		Assert.Contains ("lbl_Level: 20", World.Screen ());
		Assert.Contains ("ExpBar: 100%", World.Screen ());
		// Further points still leave 20 saved.
		experience.saveExp (5000);
		Assert.Equal (20, PlayerPrefs.GetInt ("currentExpLevel"));
	}

	[Fact]
	public void EatingCarrionHealsAndHoldsThePlayerUntilTheClipEnds ()
	{
		World.Start ();
		World.CloseTutorial ();
		// Damage first so the heal is visible on the bar.
		Hud.playerHealthDown (50);
		Place (40, -18.5f);
		// The stick pushes forward during the eat clip to show that movement is held.
		World.Run ("send PlayerWolf playerEat", "stick 0 1", "wait 1");
		Assert.True (Player.GetComponent<Animator> ().GetBool ("IsEat"));
		Assert.Null (GameObject.Find ("Carrion"));
		Assert.Equal (0.8f, Hud.healthBar.fillAmount, 3);
		// Still at the carrion's z: eating blocks the stick input.
		Assert.Equal (-18.5f, Player.transform.position.z);
		World.Run ("wait 0.6");
		// After the clip ends, the held stick moves the player again.
		Assert.True (Player.transform.position.z > -18.5f);
	}

	[Fact]
	public void OnlyADeadPreyIsEatenAndTheBearPlaysTheClipWithNothingInReach ()
	{
		// Player 1 is the bear, which receives the same messages as PlayerWolf under the name
		// PlayerBear.
		World.Start (() => { UserPrefs.playerID = 1; UserPrefs.Save (); });
		World.CloseTutorial ();
		World.Run ("send PlayerBear playerEat");
		Assert.True (Player.GetComponent<Animator> ().GetBool ("IsEat"));
		// With nothing in reach, the clip plays but the eat status stays false.
		Assert.False (Player.GetComponent<PlayerController> ().getEatStatus ());

		Place (0, 13);
		World.Run ("send PlayerBear playerEat", "wait 0.1");
		// A living deer in reach is not eaten.
		Assert.NotNull (GameObject.Find ("Deer"));
		Type2NPCAnimalController deer = World.Get<Type2NPCAnimalController> ("Deer");
		deer.getHit (0, 0);
		deer.getHit (0, 0);
		// The 2 s wait lets the death finish before eating removes the body.
		World.Run ("wait 2", "send PlayerBear playerEat", "wait 0.1");
		Assert.Null (GameObject.Find ("Deer"));
	}

	[Fact]
	public void CompanionsTakeThePlayersTargetAndFollowAgainWhenItDies ()
	{
		// Both saved companion flags are set, so two companions spawn with the player.
		World.Start (() => { UserPrefs.supportAnimal1 = true; UserPrefs.supportAnimal2 = true; UserPrefs.Save (); });
		World.CloseTutorial ();
		// Walking forward 1.3 s brings the player in reach of the deer, and the wait lets the blow
		// land.
		World.Run ("stick 0 1", "wait 1.3", "stick 0 0", "wait 0.5", "send PlayerWolf playerAttack", "wait 0.4");
		Type2NPCAnimalController deer = World.Get<Type2NPCAnimalController> ("Deer");
		Assert.Equal (25f, deer.health);
		World.Run ("wait 2.5");
		// Only the companions can have finished the deer during these 2.5 s.
		Assert.True (deer.getDeathStatus ());
		Assert.Contains ("lbl_questNumber: Quest: 2 / 20", World.Screen ());
		World.Run ("wait 1");
		foreach (int i in new[] { 1, 2 })
			Assert.True (Vector3.Distance (GameObject.Find ("SupportPosition" + i).transform.position, GameObject.Find ("SupportPlayerWolf" + i).transform.position) <= 2.1f);
		Assert.Empty (Host.errors);
	}

	[Fact]
	public void ACompanionLeavesTheFightWhenThePlayerIsTwentyAway ()
	{
		World.Start (() => { UserPrefs.supportAnimal1 = true; UserPrefs.Save (); });
		World.CloseTutorial ();
		Type1NPCAnimalController cyclop = World.Get<Type1NPCAnimalController> ("Cyclop");
		Place (60, 10);
		World.Run ("send PlayerWolf playerAttack", "wait 2.5");
		// The companion joins the fight, so the cyclop loses health.
		Assert.True (cyclop.health < 125f);
		// Thirty units away in z, past the distance at which the companion leaves.
		Place (60, -20);
		World.Run ("wait 0.5");
		float health = cyclop.health;
		World.Run ("wait 3");
		// Unchanged health over 3 s shows that no one keeps attacking.
		Assert.Equal (health, cyclop.health);
		Assert.True (Vector3.Distance (Player.transform.position, GameObject.Find ("SupportPlayerWolf1").transform.position) < 5);
	}

	[Fact]
	public void ThePlayerDiesOnceAndTheSceneReloadsWithTheSavedProgress ()
	{
		World.Start ();
		World.CloseTutorial ();
		// The first quest is finished before dying, so the reload can show that the progress was
		// kept.
		Quests.updateQuest ("Deer");
		Place (60, 10);
		// Six blows next to the cyclop, with its return strikes, drain the player's bar to zero.
		for (int i = 0; i < 6; i++)
			World.Run ("send PlayerWolf playerAttack", "wait 1");
		Assert.Equal (0f, Hud.healthBar.fillAmount);
		Assert.True (Player.GetComponent<Animator> ().GetBool ("IsDeath"));
		// The death sound and the death analytics event are each logged exactly once.
		Assert.Equal (1, World.Logs ("Sound: PLAYERDEATHSOUND"));
		Assert.Equal (1, World.Logs ("GA Design: Fox::Death"));
		Assert.True (World.Logged ("Ads: DisplayAd"));
		// The fight does not go on after the player dies.
		Assert.Equal (25f, World.Get<Type1NPCAnimalController> ("Cyclop").health);

		// After 3 s the scene has reloaded: the player is back at the origin, alive, at full
		// health, with level and quest read from the save.
		World.Run ("wait 3");
		Assert.Equal (new Vector3 (0, 0, 0), Player.transform.position);
		Assert.False (Player.GetComponent<PlayerController> ().getDeathStatus ());
		string screen = World.Screen ();
		Assert.Contains ("HealthBar: 100%", screen);
		Assert.Contains ("lbl_Level: 1", screen);
		Assert.Contains ("lbl_questNumber: Quest: 2 / 20", screen);
	}

	[Fact]
	public void ACageBreaksAfterThreeBlows ()
	{
		World.Start ();
		World.CloseTutorial ();
		Place (20, -3);
		World.Run ("send PlayerWolf playerAttack");
		// The cage flag is raised during a blow at the cage and cleared when the blow ends.
		Assert.True (Variables.isAttackCage);
		World.Run ("wait 1");
		Assert.False (Variables.isAttackCage);
		Assert.NotNull (GameObject.Find ("WolfCage"));
		// The third blow breaks the cage and removes it.
		World.Run ("send PlayerWolf playerAttack", "wait 1", "send PlayerWolf playerAttack", "wait 1");
		Assert.Null (GameObject.Find ("WolfCage"));
	}

	[Fact]
	public void ClosingTheDescriptionOpensTheDeferredMenuAndEverySecondCloseAnAd ()
	{
		World.Start ();
		World.CloseTutorial ();
		string[] texts = { "Attack Power activated.", "Stealth Power +1.", "Congratulations! A new animal is unlocked.", "Level up!" };
		// Each pass arms one pending menu and closes the description, which must show that menu
		// instead and clear the flag.
		for (int i = 0; i < 4; i++) {
			Pending.Unlock_menu = true;
			Pending.Menu_Num = i;
			World.Run ("send QuestDescription onBtnClick", "wait 0.1");
			string screen = World.Screen ();
			Assert.Contains (texts [i], screen);
			Assert.DoesNotContain ("qdlbl_1", screen);
			Assert.False (Pending.Unlock_menu);
			// The opened menu is hidden so the next pass starts clean; menus 0 to 2 share the
			// unlock prefab and 3 uses the level-complete prefab.
			GameObject.Find (i < 3 ? "LevelAnimalUnlock(Clone)" : "LevelComplete(Clone)").SetActive (false);
		}
		Assert.Equal (0, World.Logs ("Ads: ShowMopubAdOnLevelEnd"));

		// Finishing the first quest reopens the description with the second quest.
		Quests.updateQuest ("Deer");
		Assert.Contains ("qdlbl_1: Fight with a Wolf", World.Screen ());
		World.Run ("send QuestDescription onBtnClick");
		Assert.Equal (0, World.Logs ("Ads: ShowMopubAdOnLevelEnd"));
		// Of the two closes after the quest, the second brings the level-end ad within 2.9 s.
		World.Run ("send QuestDescription onBtnClick", "wait 2.9");
		Assert.Equal (1, World.Logs ("Ads: ShowMopubAdOnLevelEnd"));
		Assert.Equal (0, World.Logs ("Ads: DisplayAd"));
		World.Run ("wait 0.2");
		// The display ad follows about 0.2 s later.
		Assert.Equal (1, World.Logs ("Ads: DisplayAd"));
	}
}
