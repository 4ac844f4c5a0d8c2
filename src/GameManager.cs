/*
 * Central state machine reached through SingeltonBase<GameManager>.Instance. ChangeState records
 * the previous and current game state and may swap a level-complete for a rate-us prompt. It then
 * tells SubMenuManager to switch menus and runs per-state side effects such as ads, analytics and
 * door flags. A separate sound state is set and then played through SoundManager. The class also
 * forwards store, leaderboard, coin and timer requests to other managers, and on a successful
 * purchase it grants coins and saves UserPrefs.
 */
using UnityEngine;
using PreviewLabs;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState { INTRO,
		MAINMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		CAMERAROTATION,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELSKIP,
		LEVELSETTINGS,
		LEVELEXIT,
		THANKYOU,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		DOOROPENED,
		TUTORIAL,
		DOORCLOSED,
		ATTACKINSTRUCTIONS,
		Escape,
		EVOLVEMENU,
		FAMILYMENU,
		PLAYERSELECTIONMENU,
		BUYMORESTEALTH
		}

	public enum SoundState{
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		QUESTCOMPLETIONSOUND,
		LEVELUPSOUND,
		STINGBOMBSOUND,
		PREYEATSOUND,
		PLAYERATTACKSOUND,
		DIGSOUND,
		PLAYERRUNSOUND,
		PLAYERDEATHSOUND,
		WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,
		PREYATTACKSOUND,
		PREYDEATHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		UPGRADESOUND,
		THUNDERSOUND,
		RAINSOUND,
		RUNNING,
		MUTERUNNING,
		NIGHTBGSOUND,
		NONE
	}
	/// <summary>
	/// Overwritten on every SetGameState call, so it holds the state immediately before the last
	/// change.
	/// </summary>
	GameState previousGameState;
	
	GameState currentGameState;
	
	SoundState currentSoundState; 
	
	public delegate void StateHandler(GameState state);
	/// <summary>
	/// Counts LEVELCOMPLETE states reached this session. Nothing shown resets or saves it, and only
	/// the value 2 triggers anything.
	/// </summary>
	int RateUsCount = 0;
	/// <summary>
	/// True until the first MAINMENU, so the first main menu shows the ad whatever the previous
	/// state was.
	/// </summary>
	bool gameLaunch = true;
	
	public event		StateHandler OnStateChange;
	
	void Start()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("GameLaunch::Splash");
		UserPrefs.Load();
		SingeltonBase<SoundManager>.Instance.setMusicAndSound();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }
    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }
    public SoundState GetSoundState()
    {
        return currentSoundState;
    }
	void SetGameState(GameState state)
	{
		previousGameState = currentGameState;
		currentGameState = state; 

	}

	void SetSoundState(SoundState state)
	{
		currentSoundState = state; 
	}

	
	public void ChangeState(GameState state)
	{
		SetGameState(state);
		// Rate-us trace: the first two LEVELCOMPLETE states raise RateUsCount to 1 and 2 in the
		// switch below. The third finds 2, is replaced by RATEUS and bumps the count to 3, so the
		// prompt shows at most once per session and only if the user has not rated. After the
		// swap, previousGameState is LEVELCOMPLETE because SetGameState ran twice.
		if (RateUsCount == 2 && state == GameState.LEVELCOMPLETE && UserPrefs.isRatesUS == false)
        {
			SetGameState(GameManager.GameState.RATEUS);
			state = GameManager.GameState.RATEUS;
			RateUsCount++;

		}
		// Passes the possibly replaced state, so the menu shown matches currentGameState.
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu(state);
		switch (currentGameState) 
		{
		case GameState.INTRO:
			break;
		case GameState.MAINMENU:
			// The main-menu ad shows only on first launch or when returning from the evolve,
			// level-exit, gameplay or family menus.
			if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EVOLVEMENU
				|| SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.LEVELEXIT
					|| gameLaunch == true || SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.GAMEPLAY
					|| SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.FAMILYMENU )
			{
				SingeltonBase<AdsManager>.Instance.ShowMopubAdOnMainMenuScreen();
				gameLaunch = false;
			}
			break;
		case GameState.TIMEOVER:
			break;
		case GameState.PAUSED:
			break;
		case GameState.LEVELCOMPLETE:
			RateUsCount++;
			break;
		case GameState.GAMEPLAY:
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("PlayArea:Start");
			SingeltonBase<AdsManager>.Instance.DisplayAd();
			break;
		case GameState.CRASHED:
			break;
		case GameState.DOOROPENED:
			UserPrefs.openDoor = true;
			break;
		case GameState.DOORCLOSED:
			UserPrefs.closeDoor = true;
			break;
		case GameState.FAMILYMENU:
				SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
			break;
		case GameState.EVOLVEMENU:
				SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
			break;
		case GameState.VEHICLESELECTIONMENU:
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			break;
		}
    }
	/// <summary>
	/// PlaySound takes no argument, so the state stored first is the only input this call passes
	/// on.
	/// </summary>
	public void ChangeState(SoundState soundState)
	{
		SetSoundState(soundState);
		SingeltonBase<SoundManager>.Instance.PlaySound();
	}

	/// <summary>
	/// The sound is applied before the game state.
	/// </summary>
	public void ChangeState(SoundState soundState, GameState gameState)
	{
		ChangeState(soundState);
		ChangeState (gameState);
	}

	/// <summary>
	/// Writes the package to the error log, starts the purchase through StoreManager, and logs an
	/// attempt event carrying the package price.
	/// </summary>
	public void PurchasePackage(string package)
	{
		Debug.LogError ("game Manager Purchase Package: " + package);
		SingeltonBase<StoreManager>.Instance.PurchasePackage(package);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Try:" + GetPackagePrice (package));
	}

	public void Restore()
	{
		SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions();
	}

	public void ShowLeaderBoard()
	{
		SingeltonBase<GCManager>.Instance.ShowLeaderBoard();
	}
	public void GoogleSignIn()
	{
		SingeltonBase<GCManager>.Instance.GoogleSignIn();
	}
    public void ShowAchievements()
    {
        SingeltonBase<GCManager>.Instance.ShowAchievements();
    }
    public void SubmitScore(long vehiclesParked,long coinsCollected)
    {
        SingeltonBase<GCManager>.Instance.ValidateScore(vehiclesParked, coinsCollected);
    }
    public void SubmitAchievement()
    {
        SingeltonBase<GCManager>.Instance.ValidateAchievement();
    }

	/// <summary>
	/// During an active challenge, its reward goes into totalCoins but not into coinsCollected. The
	/// passed coins go into both. Saves at once.
	/// </summary>
	public void AddCoins(int coins)
    {
		if(Constants.ChallengeState == true)
		{
			UserPrefs.totalCoins += Constants.ChallengeReward;
		}
     	
      UserPrefs.totalCoins += coins;
        UserPrefs.coinsCollected += coins;
   

        UserPrefs.Save();
    }

    public void SubtractCoins(int coins)
    {
        UserPrefs.totalCoins -= coins;

        UserPrefs.Save();
    }

	/// <summary>
	/// Logs success or failure first, and everything else runs only on success. Any successful
	/// purchase sets isIgnoreAds and consumes the product. It then grants coins by package ID,
	/// records tier 1 to 5 in currentPackageCoins, saves, and passes the result to MenuManager. A
	/// failure only reaches analytics.
	/// </summary>
	public void PurchaseProductResult(string package, bool result) {
		LogGAEvent (package, result);
        if (result)
        {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Shop::IAP::Success");
            UserPrefs.isIgnoreAds = true;
			GoogleIAB.consumeProduct(package);
	SingeltonBase<SoundManager>.Instance.PlaySound();

			if (package == "com.brilaro.iceage.coins2500") {
				Constants.currentPackageCoins = 1;
				AddCoins (2500);

                UserPrefs.isCoinsPurchsed = true;

			} else if (package == "com.brilaro.iceage.coins8000") {
				Constants.currentPackageCoins = 2;
				AddCoins (8000);
                UserPrefs.isCoinsPurchsed = true;

            }
			else if (package == "com.brilaro.iceage.coins11000") {
				Constants.currentPackageCoins = 3;
				AddCoins (11000);
                UserPrefs.isCoinsPurchsed = true;

            } else if (package == "com.brilaro.iceage.coins23500") {
				Constants.currentPackageCoins = 4;
				AddCoins (23500);
				
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "com.brilaro.iceage.coins40000") {
				Constants.currentPackageCoins = 5;
				AddCoins (40000);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "") {
				SingeltonBase<AdsManager>.Instance.removeAds ();
			} 
			else if (package == "com.brilaro.iceage.vgpcoins40000") {
				Constants.currentPackageCoins = 5;
				AddCoins (40000);
				UserPrefs.isCoinsPurchsed = true;
		}
            UserPrefs.Save();

          SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package, result);
        }
    }

	void LogGAEvent(string package, bool result){
		if (result) {
			SingeltonBase<GAManager>.Instance.LogBusinessEvent ("Store:IAP:Success:", "USD", GetPackagePrice (package));
		} else {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Fail:" + GetPackagePrice (package));
		}
	}
	/// <summary>
	/// Unknown package IDs return 0. LogGAEvent sends this value with the currency USD.
	/// </summary>
	int GetPackagePrice(string package){
		int Price = 0;
		if (package == "com.brilaro.iceage.coins2500") {
			Price = 99;
		} else if (package == "com.brilaro.iceage.coins8000") {
			Price = 199;
		}
		else if (package == "com.brilaro.iceage.coins11000") {
			Price = 299;
		} else if (package == "com.brilaro.iceage.coins23500") {
			Price = 399;
        }
        else if (package == "")
        {
            Price = 99;
        }
        return Price;
	}
    /// <summary>
    /// Requires an active object tagged Thumb. With RequireReceiver, Unity logs an error if no
    /// component on it has an AddTime method.
    /// </summary>
    public void AddTime(float time)
    {
        GameObject thumb = GameObject.FindWithTag("Thumb");
        thumb.SendMessage("AddTime", time, SendMessageOptions.RequireReceiver);
    }
    /// <summary>
    /// Same pattern for the object tagged TimerText: the int is passed on to ScaledTimerText.
    /// </summary>
    public void ShowTime(int price)
    {
        GameObject timerText = GameObject.FindWithTag("TimerText");
        timerText.SendMessage("ScaledTimerText", price, SendMessageOptions.RequireReceiver); 
    }
}
