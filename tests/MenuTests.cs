/*
 * Checks menus, game states, sound settings, the store, unlocking, rating, player selection,
 * pausing, the tutorial, loading tips and analytics logging. State is driven by "send GameManager
 * ChangeState" messages and by button messages such as OnClick and BtnOnClick. Results are read
 * from shown UI, CanvasGroup alphas, the Host log, UserPrefs and the saved PlayerPrefs. Several
 * tests reload the scene with Application.LoadLevel to show that settings were saved and applied
 * on the next load.
 */
using System.Linq;
using GA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class MenuTests
{
	/// <summary>
	/// Looked up on every use, so it still works after a scene reload.
	/// </summary>
	static GameManager Game { get { return World.Get<GameManager> ("GameManager"); } }

	/// <summary>
	/// The menus show and hide panels through CanvasGroup alpha, so tests compare alpha to 0 or 1.
	/// </summary>
	static CanvasGroup Group (string name) { return World.Get<CanvasGroup> (name); }

	static void State (params string[] states)
	{
		// Each state is sent in turn, and a single 0.1 s wait follows the whole list.
		foreach (string s in states)
			World.Run ("send GameManager ChangeState " + s);
		World.Run ("wait 0.1");
	}

	/// <summary>Opens the main menu, then presses one of its buttons.</summary>
	static void Open (string button, string menu)
	{
		State ("MAINMENU");
		// The button's OnClick takes the name of the menu prefab to open.
		World.Run ("send btn_Open" + button + " OnClick " + menu, "wait 0.1");
	}

	[Fact]
	public void LaunchAndGameStatesOpenMenusAndAds ()
	{
		World.Start ();
		World.CloseTutorial ();
		// The splash event is logged at launch.
		Assert.True (World.Logged ("GA Design: GameLaunch::Splash"));
		State ("MAINMENU");
		Assert.True (World.Shown ("MainMenu(Clone)"));
		State ("STORE", "MAINMENU");
		// After two visits to the main menu, the main-menu ad has been logged once.
		Assert.Equal (1, World.Logs ("Ads: ShowMopubAdOnMainMenuScreen"));
		State ("GAMEPLAY");
		Assert.False (World.Shown ("MainMenu(Clone)"));
		Assert.True (World.Logged ("GA Design: PlayArea:Start") && World.Logged ("Ads: DisplayAd"));
		State ("MAINMENU", "FAMILYMENU", "MAINMENU", "EVOLVEMENU", "MAINMENU", "LEVELEXIT", "MAINMENU");
		// The four later returns to MAINMENU each log it, making five, while only two new ad
		// requests are logged.
		Assert.Equal (5, World.Logs ("Ads: ShowMopubAdOnMainMenuScreen"));
		Assert.Equal (2, World.Logs ("Ads: RequestForMopubAd"));
		State ("VEHICLESELECTIONMENU", "DOOROPENED", "DOORCLOSED");
		Assert.True (World.Logged ("Ads: ShowMopubAdOnLevelEnd"));
		// The door states set the saved open and close flags, and the sequence ends with a
		// level-end ad.
		Assert.True (UserPrefs.openDoor && UserPrefs.closeDoor);
		State ("LEVELCOMPLETE", "LEVELCOMPLETE");
		// A second LEVELCOMPLETE still stays in LEVELCOMPLETE.
		Assert.Equal (GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState ());
		State ("LEVELCOMPLETE");
		// The third one moves to RATEUS and opens the rate prompt.
		Assert.Equal (GameManager.GameState.RATEUS, Game.GetCurrentGameState ());
		Assert.True (World.Shown ("RateUs(Clone)"));
	}

	[Fact]
	public void SoundSwitchesAreSavedAndAppliedOnTheNextLoad ()
	{
		World.Start ();
		World.CloseTutorial ();
		Open ("PlayerSelection", "PlayerSelection");
		// Next moves the selection off the first animal before the four sound calls.
		World.Run ("send Selector NextOnCLick");
		foreach (string m in new[] { "playHowlSound", "playBearSound", "playSabertoothSound", "playMammothSound" })
			World.Run ("send PlayerSelection(Clone) " + m);
		// Of the four calls, only one prey sound, preySound1, is logged.
		Assert.Equal (new[] { "Sound: preySound1" }, Host.log.Where (l => l.StartsWith ("Sound: prey")));

		World.Run ("send GameManager ChangeState LEVELUPSOUND", "send GameManager ChangeState RUNNING");
		AudioSource[] a = GameObject.Find ("SoundManager").GetComponents<AudioSource> ();
		// After RUNNING, the third AudioSource plays a looping sound.
		Assert.True (World.Logged ("Sound: LEVELUPSOUND") && a [2].isPlaying && a [2].loop);
		// MUTERUNNING stops that loop; MUTESOUND and MUTEMUSIC mute the first two sources and save
		// both flags.
		World.Run ("send GameManager ChangeState MUTERUNNING", "send GameManager ChangeState MUTESOUND", "send GameManager ChangeState MUTEMUSIC");
		Assert.False (a [2].isPlaying);
		Assert.True (a [0].mute && a [1].mute && PlayerPrefs.GetBool ("isSoundOff") && PlayerPrefs.GetBool ("isMusicOff"));

		// The log is cleared so the check after the reload sees only new sounds.
		Host.log.Clear ();
		Application.LoadLevel (GameScene.Name);
		World.Run ("wait 0.1", "send GameManager ChangeState LEVELUPSOUND");
		// The saved mute flags are applied on load, so nothing is heard.
		Assert.DoesNotContain (Host.log, l => l.StartsWith ("Sound:"));
		World.Run ("send GameManager ChangeState UNMUTEMUSIC", "send GameManager ChangeState UNMUTESOUND", "send GameManager ChangeState LEVELUPSOUND");
		// The reload replaced the SoundManager, so its sources are fetched again.
		a = GameObject.Find ("SoundManager").GetComponents<AudioSource> ();
		Assert.False (a [0].mute || PlayerPrefs.GetBool ("isSoundOff") || PlayerPrefs.GetBool ("isMusicOff"));
		Assert.True (World.Logged ("Sound: LEVELUPSOUND"));
	}

	[Fact]
	public void StoreUnpaidGivesNothingAndBackReturns ()
	{
		World.Start ();
		World.CloseTutorial ();
		// GAMEPLAY is entered first so that Back has a state to return to.
		State ("GAMEPLAY");
		Open ("Store", "StoreMenu");
		Assert.True (World.Shown ("lbl_CoinsStoreMenu: 0") && World.Shown ("sprite_PurchaseAddRemove"));
		// Each package's product id ends in its coin amount, and the packages are checked in
		// button order.
		string[] coins = { "2500", "8000", "11000", "23500", "40000" };
		for (int i = 0; i < 5; i++) {
			World.Run ("send btn_Package" + (i + 1) + " BtnOnClick");
			Assert.True (World.Logged ("Store: PurchasePackage com.brilaro.iceage.coins" + coins [i] + ": unpaid"));
		}
		World.Run ("send removAds BtnOnClick");
		// The remove-ads button asks for a purchase with an empty product id.
		Assert.True (World.Logged ("Store: PurchasePackage : unpaid"));
		foreach (string price in new[] { "99", "199", "299", "399" })
			Assert.True (World.Logged ("GA Design: Store:IAP:Fail:" + price));
		Assert.Equal (0, UserPrefs.totalCoins);
		// An unpaid purchase consumes nothing and gives neither coins nor ad removal.
		Assert.False (UserPrefs.isIgnoreAds || World.Logged ("GoogleIAB: consumeProduct com.brilaro.iceage.coins2500"));

		// Opened from the main menu after gameplay: back returns to gameplay and the start menu.
		World.Run ("send btn_Back BtnOnClick", "wait 0.1");
		Assert.Equal (GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState ());
		Assert.True (World.Shown ("MainMenu(Clone)") && !World.Shown ("StoreMenu(Clone)"));
		// After a crash, back only returns to that state.
		State ("CRASHED", "STORE");
		World.Run ("send btn_Back BtnOnClick", "wait 0.1");
		Assert.Equal (GameManager.GameState.CRASHED, Game.GetCurrentGameState ());
		Assert.False (World.Shown ("MainMenu(Clone)") || World.Shown ("StoreMenu(Clone)"));

		// Each of these messages is logged with its own outcome, which the next lines check.
		World.Run ("send GameManager Restore", "send GameManager ShowLeaderBoard", "send GameManager ShowAchievements", "send GameManager GoogleSignIn");
		foreach (string line in new[] { "Store: RestoreCompletedTransactions: nothing to restore", "GC: ShowLeaderBoard", "GC: ShowAchievements", "GC: GoogleSignIn refused: the sign-in service is not here" })
			Assert.True (World.Logged (line));
	}

	[Fact]
	public void StorePaidAddsCoinsAndTurnsAdsOff ()
	{
		World.Start ();
		World.CloseTutorial ();
		// answerPaid makes the store report purchases as paid.
		World.Get<StoreManager> ("StoreManager").answerPaid = true;
		Open ("Store", "StoreMenu");
		World.Run ("send btn_Package2 BtnOnClick");
		// The 8000 package adds its coins to the saved total, and a paid purchase also turns ads
		// off.
		Assert.Equal (8000, PlayerPrefs.GetInt ("totalCoins"));
		Assert.True (PlayerPrefs.GetBool ("isIgnoreAds"));
		Assert.True (World.Logged ("GoogleIAB: consumeProduct com.brilaro.iceage.coins8000") && World.Logged ("GA Business: Store:IAP:Success: 199 USD"));
		// A billing answer that comes later reaches the open store's label through MenuManager.
		Game.PurchaseProductResult ("com.brilaro.iceage.coins2500", true);
		// The 2500 coins arrive on top of the 8000 already saved.
		Assert.True (World.Shown ("lbl_CoinsStoreMenu: 10500"));
		World.Run ("send btn_Back BtnOnClick", "wait 0.1", "send btn_OpenStore OnClick StoreMenu", "wait 0.1");
		// Reopening the store reads the saved total again.
		Assert.True (World.Shown ("lbl_CoinsStoreMenu: 10500"));
		// With ads off, the remove-ads sprite is no longer shown.
		Assert.False (World.Shown ("sprite_PurchaseAddRemove"));
	}

	[Fact]
	public void UnlockMenuStepsPricesAndUnlocks ()
	{
		// The saved coins and the rhino unlock are seeded before the scene loads.
		World.Start (() => { UserPrefs.totalCoins = 1100; UserPrefs.isRhinoUnlocked = true; UserPrefs.Save (); });
		Open ("Unlock", "UnlockMenu");
		Assert.Equal (new[] { "1000", "1200", "1500" }, new[] { "Stag", "Lion", "Rhino" }.Select (n => World.Get<Text> ("lbl_" + n + "UnlockPrice").text));
		// An unlocked animal's lock is hidden and a locked one is shown.
		Assert.Equal (0, Group ("lockRhino").alpha);
		Assert.Equal (1, Group ("lockLion").alpha);
		Assert.True (Group ("btn_Back").alpha == 0 && Group ("btn_Next").alpha == 1 && Group ("panel_Stag").alpha == 1);
		// Four panels run from Stag to Elephant: three Nexts reach the last, and Next is hidden
		// there just as Back is on the first.
		World.Run ("send btn_Next BtnOnClick", "send btn_Next BtnOnClick", "send btn_Next BtnOnClick");
		Assert.True (Group ("btn_Back").alpha == 1 && Group ("btn_Next").alpha == 0 && Group ("panel_Elephant").alpha == 1 && Group ("panel_Stag").alpha == 0);
		World.Run ("send btn_Back BtnOnClick", "send btn_Back BtnOnClick", "send btn_Back BtnOnClick");
		Assert.True (Group ("btn_Back").alpha == 0 && Group ("btn_Next").alpha == 1 && Group ("panel_Stag").alpha == 1);

		// The quest description is open: the congratulation waits for it.
		World.Run ("send btn_Unlock BtnOnClick", "wait 0.1");
		// The stag costs 1000, which leaves 100 of the 1100 coins.
		Assert.Equal (100, PlayerPrefs.GetInt ("totalCoins"));
		Assert.True (PlayerPrefs.GetBool ("isStagUnlocked") && GameObject.Find ("Stag") != null);
		Assert.True (Group ("lockStag").alpha == 0 && Group ("panelUnlockStag").alpha == 0);
		// Menu_Num 2 is the new-animal menu, held back until the description closes.
		Assert.Equal (2, World.Get<InstantiatePendingMenu> ("QuestDescription").Menu_Num);
		Assert.False (World.Shown ("LevelAnimalUnlock(Clone)"));
		World.Run ("send QuestDescription onBtnClick", "wait 0.1");
		Assert.True (World.Shown ("LevelAnimalUnlock(Clone)"));
		World.Run ("send LevelAnimalUnlock(Clone) SetActive false");

		// Short of coins: the smallest package covering 1100 is asked for, unpaid.
		World.Run ("send btn_Next BtnOnClick", "send btn_Unlock BtnOnClick");
		Assert.True (World.Logged ("Store: PurchasePackage com.brilaro.iceage.coins2500: unpaid"));
		Assert.False (UserPrefs.isLionUnlocked || GameObject.Find ("Lion") != null);
		// Enough coins below level 1 unlock nothing; at level 1 the congratulation shows at once.
		UserPrefs.totalCoins = 1200;
		UserPrefs.currentLevel = 0;
		World.Run ("send btn_Unlock BtnOnClick");
		Assert.False (UserPrefs.isLionUnlocked);
		UserPrefs.currentLevel = 1;
		World.Run ("send btn_Unlock BtnOnClick", "wait 0.1");
		Assert.True (UserPrefs.isLionUnlocked && GameObject.Find ("Lion") != null && World.Shown ("LevelAnimalUnlock(Clone)"));
		// The 1200-coin price takes the whole total.
		Assert.Equal (0, UserPrefs.totalCoins);
	}

	[Fact]
	public void RateUsFillsStarsOpensTheMarketAndIsNotAskedAgain ()
	{
		World.Start ();
		World.CloseTutorial ();
		Open ("RateUs", "RateUs");
		// Star3 fills stars 1 to 3 and leaves stars 4 and 5 empty.
		World.Run ("send Star3 BtnOnClick");
		Transform filled = GameObject.Find ("FilledStars").transform, empty = GameObject.Find ("EmptyStars").transform;
		for (int i = 1; i <= 5; i++) {
			Assert.Equal (i <= 3, filled.FindChild ("Image" + i).gameObject.activeSelf);
			Assert.Equal (i > 3, empty.FindChild ("Image" + i).gameObject.activeSelf);
		}
		// The rating is sent about 0.6 s after the star press, not at once.
		Assert.False (World.Logged ("GA Design: RateUS::Rate"));
		World.Run ("wait 0.6");
		// The rating event is logged and the app's store page is opened.
		Assert.True (World.Logged ("GA Design: RateUS::Rate") && World.Logged ("OpenURL: market://details?id=com.brilaro.beasts.iceage"));
		Assert.True (UserPrefs.isRatesUS);
		Assert.False (World.Shown ("RateUs(Clone)"));
		// Once rated, three LEVELCOMPLETE states no longer lead to RATEUS.
		State ("LEVELCOMPLETE", "LEVELCOMPLETE", "LEVELCOMPLETE");
		Assert.Equal (GameManager.GameState.LEVELCOMPLETE, Game.GetCurrentGameState ());
	}

	[Fact]
	public void PlayerSelectionStepsAndTheNextLoadPlaysTheSelectedAnimal ()
	{
		World.Start (() => { UserPrefs.playerID = 3; UserPrefs.Save (); });
		World.CloseTutorial ();
		Open ("PlayerSelection", "PlayerSelection");
		Image previous = World.Get<Image> ("btn_PreviousPlayer"), next = World.Get<Image> ("btn_NextPlayer");
		// Opening the selection starts at the first animal, the wolf, with Previous disabled, even
		// though player 3 was saved.
		Assert.True (UserPrefs.playerID == 0 && World.Shown ("StatsWolf") && !previous.enabled && next.enabled);
		World.Run ("send Selector NextOnCLick", "wait 5.1");
		Assert.True (UserPrefs.playerID == 1 && World.Shown ("StatsBear") && !World.Shown ("StatsWolf") && previous.enabled);
		// After 5.1 s the camera has moved to the second animal's position marker.
		Assert.True (Vector3.Distance (Camera.main.transform.position, GameObject.Find ("pos2").transform.position) < 0.01f);
		World.Run ("send Selector NextOnCLick", "send Selector NextOnCLick", "send Selector NextOnCLick");
		// At the last animal, Next is disabled and its button is not interactable.
		Assert.True (UserPrefs.playerID == 3 && !next.enabled && !World.Get<Button> ("btn_NextPlayer").interactable);
		// Closing the selection keeps the animal chosen last, which is saved for the next load.
		World.Run ("send Selector PreviousOnCLick", "send PlayerSelection(Clone) SetActive false");
		Assert.True (UserPrefs.playerID == 2 && next.enabled);
		Application.LoadLevel (GameScene.Name);
		World.Run ("wait 0.1");
		// Player 2 is loaded as the sabertooth.
		Assert.NotNull (GameObject.Find ("PlayerSabertooth"));
		Assert.Equal (2, UserPrefs.playerID);
	}

	[Fact]
	public void PauseAndResume ()
	{
		World.Start ();
		World.CloseTutorial ();
		string[] buttons = { "btn_Run", "btn_Attack", "btn_Pause" };
		World.Run ("send PauseMenu pauseGame", "wait 0.1");
		Assert.Equal (0, Time.timeScale);
		// Pausing stops time and blocks the run, attack and pause buttons.
		Assert.All (buttons, b => Assert.False (Group (b).interactable || Group (b).blocksRaycasts));
		// The radar is drawn at (-1220,-1220) while paused, the same place it is drawn during the
		// tutorial.
		Assert.True (World.Get<EasyMobileJoystick> ("Joystick").pause && World.Shown ("radarBG (-1220,-1220)"));
		Assert.True (World.Logged ("Ads: ShowMopubAdOnLevelEnd"));
		// The display ad follows within 3 s even though time is stopped.
		World.Run ("wait 3");
		Assert.True (World.Logged ("Ads: DisplayAd"));
		World.Run ("send PauseMenu resumeGame", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.All (buttons, b => Assert.True (Group (b).interactable && Group (b).blocksRaycasts));
		Assert.False (World.Get<EasyMobileJoystick> ("Joystick").pause || World.Shown ("radarBG (-1220,-1220)"));
		// Resuming at once cancels the pending display ad, so the count stays at one.
		World.Run ("send PauseMenu pauseGame", "send PauseMenu resumeGame", "wait 3.2");
		Assert.Equal (1, World.Logs ("Ads: DisplayAd"));
		// The Resume button also resumes the game.
		World.Run ("send PauseMenu pauseGame", "send btn_Resume resumeGame");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TutorialPausesAtLevelZeroAndTheCalloutFollows ()
	{
		World.Start ();
		// At start the tutorial has not paused yet and the radar is at its hidden position.
		Assert.True (World.Shown ("radarBG (-1220,-1220)") && Time.timeScale == 1);
		World.Run ("wait 0.6");
		// At level 0 the tutorial stops time within 0.6 s.
		Assert.Equal (0, Time.timeScale);
		World.Run ("send btn_CloseTutorial onBtnClick", "wait 2.8");
		// After closing, time runs again, but the quest callout does not show for about 3 s.
		Assert.True (Time.timeScale == 1 && GameObject.Find ("Tutorial") == null && !World.Shown ("Camera: Your quest"));
		World.Run ("wait 0.3");
		Assert.True (World.Shown ("Camera: Your quest"));

		// At night the tutorial switches the night effect off.
		World.Start ();
		DayNightController dayNight = World.Get<DayNightController> ("DayNightManager");
		dayNight.SetNight ();
		// A fresh TutorialController is added while it is night, so its start sees the night
		// state.
		GameObject.Find ("Tutorial").AddComponent<TutorialController> ();
		World.Run ("wait 0.1");
		Assert.False (dayNight.nightEffect.activeSelf);

		// A saved game past level 0 skips the tutorial; the quest callout still appears after
		// about 3 s and time keeps running.
		World.Start (() => { PlayerPrefs.SetBool ("gameStarted", true); PlayerPrefs.SetInt ("currentExpLevel", 1); });
		World.Run ("wait 0.1");
		Assert.True (GameObject.Find ("Tutorial") == null && !World.Shown ("Camera: Your quest"));
		World.Run ("wait 3");
		Assert.True (World.Shown ("Camera: Your quest") && Time.timeScale == 1);

		World.Start (() => { PlayerPrefs.SetBool ("gameStarted", true); PlayerPrefs.SetInt ("currentExpLevel", 1); PlayerPrefs.SetInt ("currentQuest", 2); });
		World.Run ("wait 3.2");
		// With quest index 2 saved, no QuestCallout object exists after 3.2 s.
		Assert.Null (GameObject.Find ("QuestCallout"));
	}

	[Fact]
	public void LoadingShowsATip ()
	{
		World.Start ();
		State ("LOADING");
		// The tip shown while loading is taken from Constants.tips.
		Assert.Contains (World.Get<Text> ("lbl_Tip").text, Constants.tips);
	}

	[Fact]
	public void AnalyticsReachTheStandInExceptInAnAmazonBuild ()
	{
		World.Start ();
		World.CloseTutorial ();
		GAManager ga = World.Get<GAManager> ("GAManager");
		ga.LogDesignEvent ("Menu:Open");
		ga.LogBusinessEvent ("Store:IAP:Success:", "USD", 99);
		ga.LogErrorEvent (GA_Error.SeverityType.error, "broken");
		// The design, business and error events are logged in their own formats.
		Assert.True (World.Logged ("GA Design: Menu:Open") && World.Logged ("GA Business: Store:IAP:Success: 99 USD") && World.Logged ("GA Error: error: broken"));

		// With isAmazonBuild set, none of the events is logged and rating opens a different store
		// link.
		UserPrefs.isAmazonBuild = true;
		Host.log.Clear ();
		ga.LogDesignEvent ("Menu:Open");
		ga.LogBusinessEvent ("Store:IAP:Success:", "USD", 99);
		ga.LogErrorEvent (GA_Error.SeverityType.error, "broken");
		Open ("RateUs", "RateUs");
		World.Run ("send Star5 BtnOnClick", "wait 0.6");
		Assert.True (World.Logged ("OpenURL: amzn://apps/android?p=com.brilaro.beasts.iceage"));
		Assert.DoesNotContain (Host.log, l => l.StartsWith ("GA "));
	}
}
