/*
 * Tracks the player's experience level and points, saves them through PreviewLabs PlayerPrefs, and
 * reacts to each level gained. Start finds the Manager and Player objects, builds a 20-entry table
 * of the points needed at each level, then either writes a fresh zeroed save or restores the saved
 * values and pushes them to the EventHandler bar. saveExp must run after Start. It scales incoming
 * points by the quest-iteration count and loops through as many level-ups as the total covers. On
 * each level-up it unlocks animals, raises the hare, rat and sheep speed constants, shows a menu
 * and saves. The progress fields are static, so all instances share them.
 */
using UnityEngine;
using PreviewLabs;
using UnityEngine.UI;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ExperienceManager : MonoBehaviour
{

    EventHandler eventHandler;
    GameObject player;
    GameObject levelUpEffect;
    Text levelNumber;
    /// <summary>
    /// Points needed to leave each level, indexed by the current level: level 0 needs 20 and level
    /// 1 needs 42. Its length equals totalExpLevels, so the capped level has no entry.
    /// </summary>
    int[] expLookupTable;
    int totalExpLevels;
    public static int currentExpLevel = 0;
    /// <summary>
    /// currentExpPoints is progress within the current level only, and expNeeded is that level's
    /// threshold. currentExpPoints / expNeeded is therefore the bar fraction sent to expGain.
    /// </summary>
    public static float currentExpPoints;
    public static float remainingExpPoints;
    public static float expNeeded;
    public static float totalExpEarned;
    public static bool gameStarted;
    public static int currentQuest;
    private AnimalUnlockManger unlockManager;
    /// <summary>
    /// Objects tagged Manager (holding EventHandler and AnimalUnlockManger) and Player must exist
    /// when this runs, because saveExp later uses the references cached here.
    /// </summary>
    private void Start()
    {
        eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();

        unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();

        levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");

        player = GameObject.FindWithTag("Player");

        // the max possible level of the user
        totalExpLevels = 20;
        // Exp Array
        expLookupTable = new int[totalExpLevels];
        expLookupTable[0] = 6 + 14;
        expLookupTable[1] = 14 + 28;
        expLookupTable[2] = 24 + 50;
        expLookupTable[3] = 35 + 80;
        expLookupTable[4] = 48 + 116;
        expLookupTable[5] = 63 + 157;
        expLookupTable[6] = 79 + 204;
        expLookupTable[7] = 97 + 255;
        expLookupTable[8] = 116 + 312;
        expLookupTable[9] = 137 + 374;
        expLookupTable[10] = 158 + 441;
        expLookupTable[11] = 181 + 512;
        expLookupTable[12] = 204 + 589;
        expLookupTable[13] = 228 + 670;
        expLookupTable[14] = 250 + 848;
        expLookupTable[15] = 250 + 874;
        expLookupTable[16] = 250 + 995;
        expLookupTable[17] = 250 + 1121;
        expLookupTable[18] = 250 + 1252;
        expLookupTable[19] = 250 + 1388;

        // First run: the stored flag reads false, so every progress value is zeroed and written
        // out at once. The flag is then stored as true, so later launches take the load branch.
        if (PlayerPrefs.GetBool("gameStarted") == false)
        {
            //initial setup when no data was saved before
            gameStarted = true;
            currentExpLevel = 0;
            currentExpPoints = 0;
            remainingExpPoints = 0;
            expNeeded = expLookupTable[0];
            totalExpEarned = 0;
            //Update exp to 0
            eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
            PlayerPrefs.SetBool("gameStarted", gameStarted);
            PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
            PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
            PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
            PlayerPrefs.SetFloat("expNeeded", expNeeded);
            PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
            // default quest;
            PlayerPrefs.SetInt("currentQuest", currentQuest);
            PlayerPrefs.Flush();
        }
        else
        {
            // loading previously saved data
            currentExpLevel = PlayerPrefs.GetInt("currentExpLevel");
            currentExpPoints = PlayerPrefs.GetFloat("currentExpPoints");
            remainingExpPoints = PlayerPrefs.GetFloat("remainingExpPoints");
            expNeeded = PlayerPrefs.GetFloat("expNeeded");
            totalExpEarned = PlayerPrefs.GetFloat("totalExpEarned");
            // The in-memory value is the fallback when the key is missing.
            currentQuest = PlayerPrefs.GetInt("currentQuest", currentQuest);
            // set the exp to last saved exp
            eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
            
            // Speeds rise by 0.05 per level: at level 10 the hare speed is 2.5 and the rat and
            // sheep speeds are 2.0.
            Constants.updatedHareSpeed = 2f + currentExpLevel / 20f;
            Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20f;
            Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20f;
        }
    }

	private void checkAnimalUnlock()
	{
	}

    private void showUnlockSprite()
    {
        if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
        {
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
        }
        else 
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
        }
    }
    /// <summary>
    /// Does nothing once the level reaches totalExpLevels. Example with questIterations 1:
    /// saveExp(15) adds 30 points. At level 0 with expNeeded 20 the loop moves to level 1, carries
    /// 10 over and sets expNeeded to 42. The next pass finds 10 &lt; 42, sends 10/42 to the bar,
    /// saves and exits.
    /// </summary>
    public void saveExp(int expPoints)
    {
        if (currentExpLevel < totalExpLevels)
        {
            currentExpPoints += expPoints * (UserPrefs.questIterations + 1);
            totalExpEarned += expPoints * (UserPrefs.questIterations + 1);
            // Each pass either uses up one level's threshold or reports and saves the final state
            // and breaks. The level check keeps the table index within range.
            while (true)
            {
                if (currentExpLevel < totalExpLevels && (currentExpPoints - expNeeded) >= 0)
                {
                    // animal unlocks

                    currentExpLevel++;
                  
                    UnlockSpecialAnimal(currentExpLevel);

                    SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelNumber:: " + currentExpLevel);
					Constants.updatedRatSpeed = 1.5f + currentExpLevel / 20f;
					Constants.updatedHareSpeed = 2f + currentExpLevel / 20f;
					Constants.updatedSheepSpeed = 1.5f + currentExpLevel / 20f;
					checkAnimalUnlock();
                    // While the quest description is open, the menu is deferred by marking the
                    // pending-menu component with number 3. Otherwise the LevelComplete menu is
                    // created at once, once per level gained.
                    if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
                    {
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 3;
                    }
                    else
                    {
                        Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
                    }
					// level up Effect
					if(SingeltonBase<GameManager>.Instance.GetCurrentGameState()!=GameManager.GameState.RATEUS && SingeltonBase<GameManager>.Instance.GetPreviousGameState()!=GameManager.GameState.RATEUS )
						Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
					
					//level up sound
					 SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
					
					//All PP related setup
                    remainingExpPoints = currentExpPoints - expNeeded;
                    // Starts the new level with the overflow: 30 points against 20 needed leaves
                    // 10.
                    currentExpPoints = 0;
                    currentExpPoints += remainingExpPoints;
                    if (currentExpLevel < totalExpLevels)
                    {
                        expNeeded = expLookupTable[currentExpLevel];
                    }
                    else
                    {
                        // At the cap, points and needed are both 1, so the bar reads full (1/1)
                        // and later saveExp calls stop at the first check.
                        currentExpPoints = 1.0f;
                        expNeeded = 1.0f;
                    }

                    // State is saved after every level-up, so levels already gained stay saved
                    // even if a later pass throws.
                    PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PlayerPrefs.Flush();
                    eventHandler.setFullStatsOnLevelUp();
                }
                else
                {
                    eventHandler.expGain(currentExpPoints / expNeeded, currentExpLevel);
                    PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PlayerPrefs.Flush();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Each animal's flag lets it unlock only once. The else-if chain handles at most one animal
    /// per call. An unlock decrements the remaining count, saves UserPrefs, records the animal in
    /// Variables, activates it, and schedules ShowCongrats by name two seconds later. The parameter
    /// hides the static field of the same name.
    /// </summary>
    private void UnlockSpecialAnimal(int currentExpLevel)
    {
			if (currentExpLevel == 4 && UserPrefs.isStagUnlocked == false) {
				UserPrefs.isStagUnlocked = true;
				--UserPrefs.remainingAnimalsToUnlock;
				UserPrefs.Save ();
				Variables.unlockedAnimal = (int)AnimalManager.animals.STAG;

				Invoke ("ShowCongrats", 2f);
				unlockManager.ActivateStag();
			} else if (currentExpLevel == 6 && UserPrefs.isLionUnlocked == false) {
				UserPrefs.isLionUnlocked = true;
				--UserPrefs.remainingAnimalsToUnlock;
				UserPrefs.Save ();
				Variables.unlockedAnimal = (int)AnimalManager.animals.LION;

				Invoke ("ShowCongrats", 2f);
				unlockManager.ActivateLion();
			} else if (currentExpLevel == 7 && UserPrefs.isRhinoUnlocked == false) {
				UserPrefs.isRhinoUnlocked = true;
				--UserPrefs.remainingAnimalsToUnlock;
				UserPrefs.Save ();
				Variables.unlockedAnimal = (int)AnimalManager.animals.RHINO;

				Invoke ("ShowCongrats", 2f);
				unlockManager.ActivateRhino();
			}
    }
    /// <summary>
    /// Runs through Invoke. Sets the unlock flag, then either defers the unlock menu as pending
    /// menu 2 while the quest description is open or creates the menu directly.
    /// </summary>
    void ShowCongrats()
    {
        Variables.animalUnlock = true;
        if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
        {
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
            GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
        }
        else
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
        }
    }

    /// <summary>
    /// Flushes at once, so the quest survives even without a later save.
    /// </summary>
    public void saveQuest()
    {
        PlayerPrefs.SetInt("currentQuest", currentQuest);
        PlayerPrefs.Flush();
    }
    public void loadQuest()
    {
        currentQuest = PlayerPrefs.GetInt("currentQuest", currentQuest);
    }
}
