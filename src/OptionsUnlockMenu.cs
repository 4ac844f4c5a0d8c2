/*
 * Drives the animal unlock screen. One copy of this script sits on each of the Back, Next and
 * Unlock buttons, and BtnOnClick picks its action from the name of the GameObject it sits on. All
 * copies share the selected panel through the static Constants.currentAnimalPanel. Back and Next
 * hide the current panel and show its neighbour. Unlock spends coins, saves the unlocked flag in
 * UserPrefs, hides that animal's lock graphics and shows a congratulations menu. If the player is
 * short of coins, it requests a coin package large enough to cover the gap.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class OptionsUnlockMenu : MonoBehaviour {


										/*************Menu parameters********************/
	
										public GameObject[] animalPanels;

										/*************Back next buttons********************/
	
										public GameObject btn_Back;
										public GameObject btn_Next;

										/// <summary>
										/// Price label objects, found by tag in Start rather than
										/// assigned in the Inspector.
										/// </summary>
										private GameObject stagPrice;
										private GameObject lionPrice;
										private GameObject rhinoPrice;
										private GameObject elephantPrice;

    									[SerializeField]

		//The panels should be shieldble once the animal is unlocked
		public GameObject panelUnlockStag;
		public GameObject panelUnlockLion;
		public GameObject panelUnlockRhino;
		public GameObject panelUnlockElephant;

		public GameObject lockStag;
		public GameObject lockLion;
		public GameObject lockRhino;
		public GameObject lockElephant;

										/// <summary>
										/// CanvasGroups of the Back and Next buttons, toggled to
										/// hide Back on the first panel and Next on the last one.
										/// </summary>
										private CanvasGroup BackCanvasGroup;
										private CanvasGroup NextCanvasGroup;

										private Animator currPanelAnimator;

    /// <summary>
    /// Looked up on the object tagged "Manager"; after a successful purchase it is told which
    /// animal to activate.
    /// </summary>
    private AnimalUnlockManger unlockManager;

	// Use this for initialization
	void Start () {

        // Start resets the shared panel index to 0 each time it runs, so the screen always opens
        // on the first animal.
        BackCanvasGroup = btn_Back.GetComponent<CanvasGroup>();
        NextCanvasGroup = btn_Next.GetComponent<CanvasGroup>();

        unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();
        Constants.currentAnimalPanel = 0;

        // The Unlock button's copy skips this, so only the Back and Next copies show the first
        // panel on startup.
        if(!gameObject.name.Equals("btn_Unlock"))
        {
          CanvasGroup currentCanvasGroup = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
          Animator currentAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();
          show(currentCanvasGroup, currentAnimator); 
        }

		stagPrice = GameObject.FindWithTag ("lbl_StagUnlockPrice");
		lionPrice = GameObject.FindWithTag ("lbl_LionUnlockPrice");
		rhinoPrice = GameObject.FindWithTag ("lbl_RhinoUnlockPrice");
		elephantPrice = GameObject.FindWithTag ("lbl_ElephantUnlockPrice");

		// Labels are written first, then the lock overlays of animals already saved as unlocked
		// are hidden.
		SetPriceLabel ();
		SetVisibityInitial ();


       

	}

	/// <summary>
	/// Button handler that dispatches on this GameObject's name. Back and Next move the shared
	/// index by one, and Unlock buys the animal on the current panel.
	/// </summary>
	public void BtnOnClick()
	{

        if (name.Equals("btn_Back"))
        {    
            CanvasGroup hidePanel = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
            Animator hidePanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();

            hide(hidePanel, hidePanelAnimator);         

            // The index stays in range only because Back is hidden once the index reaches 0 and
            // Next is hidden at the last panel.
            Constants.currentAnimalPanel--;
			
            CanvasGroup showPanel = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
			Animator showPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();

			show(showPanel, showPanelAnimator);


            if(Constants.currentAnimalPanel==0)
            {
                hideButtons(BackCanvasGroup);
            }

            // With 4 panels, stepping back from 3 to 2 equals Length - 2, so the Next button that
            // was hidden on the last panel is shown again.
            if (Constants.currentAnimalPanel == animalPanels.Length - 2)
            {
                showButtons(NextCanvasGroup);
            }
        }

		else if(name.Equals("btn_Next"))
		{

            CanvasGroup hidePanel = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
			Animator hidePanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();


            hide(hidePanel, hidePanelAnimator);


            Constants.currentAnimalPanel++;
            
            CanvasGroup showPanel = animalPanels[Constants.currentAnimalPanel].GetComponent<CanvasGroup>();
			Animator showPanelAnimator = animalPanels[Constants.currentAnimalPanel].GetComponent<Animator>();

			show(showPanel, showPanelAnimator);




            // With 4 panels, stepping forward from 2 to 3 equals Length - 1, so Next is hidden
            // because there is no further panel.
            if (Constants.currentAnimalPanel == animalPanels.Length-1)
            {
                hideButtons(NextCanvasGroup);
            }

            // Reaching index 1 means the player just left panel 0, where Back was hidden, so it is
            // shown again.
            if(Constants.currentAnimalPanel==1)
            {
                showButtons(BackCanvasGroup);
            }


        }else if(name.Equals("btn_Unlock"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Panel 0 costs 1000 coins, panel 1 costs 1200 and panel 2 costs 1500, all needing
            // currentLevel of at least 1. If the level is too low, no branch does anything.
            if (Constants.currentAnimalPanel == 0)
                {

                if (UserPrefs.totalCoins >= 1000 && UserPrefs.currentLevel >= 1)
                {
                    // Coins are deducted and the flag is set before Save, so both changes are
                    // written to storage together.
                    UserPrefs.totalCoins -= 1000;
                    UserPrefs.isStagUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    // Records which animal was just unlocked before the congratulations menu is
                    // created, presumably so that menu can read it.
                    Variables.unlockedAnimal = (int)AnimalManager.animals.STAG;
                    SetVisibity("Stag");
                    ShowCongrats();

                    unlockManager.ActivateStag();
                }
                else if (UserPrefs.totalCoins < 1000)
                {
                    // Asks for the shortfall. For example, 300 coins against the 1000 price gives
                    // requiredCoins 700.
                    PurchasePackage(1000 - UserPrefs.totalCoins);
                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }
            }

            else if (Constants.currentAnimalPanel == 1)
            {
                if (UserPrefs.totalCoins >= 1200 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins -= 1200;
                    UserPrefs.isLionUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    Variables.unlockedAnimal = (int)AnimalManager.animals.LION;
                    SetVisibity("Lion");
                    ShowCongrats();

                    unlockManager.ActivateLion();
                }
                else if (UserPrefs.totalCoins < 1200)
                {
                    PurchasePackage(1200 - UserPrefs.totalCoins);
                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }
            }
            else if (Constants.currentAnimalPanel == 2)
            {
                if (UserPrefs.totalCoins >= 1500 && UserPrefs.currentLevel >= 1)
                {
                    UserPrefs.totalCoins -= 1500;
                    UserPrefs.isRhinoUnlocked = true;
                    UserPrefs.remainingAnimalsToUnlock--;
                    UserPrefs.Save();
                    Variables.unlockedAnimal = (int)AnimalManager.animals.RHINO;
                    SetVisibity("Rhino");
                    ShowCongrats();

                    unlockManager.ActivateRhino();
                }
                else if (UserPrefs.totalCoins < 1500)
                {
                    PurchasePackage(1500 - UserPrefs.totalCoins);
                }
                else if (UserPrefs.currentLevel >= 1)
                {
                }
            }
        }
    }

    /// <summary>
    /// Sets the panel Animator's "State" parameter to 0 and makes the panel invisible and
    /// unclickable; show does the reverse with State 1.
    /// </summary>
    private void hide(CanvasGroup cg, Animator anim)
    {
		anim.SetInteger ("State", 0);
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    private void show(CanvasGroup cg, Animator anim)
    {
		anim.SetInteger ("State", 1);
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }


    /// <summary>
    /// Same as hide/show, but for the arrow buttons, which have no Animator.
    /// </summary>
    private void hideButtons(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    private void showButtons(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }


	/// <summary>
	/// These numbers must match the costs checked in BtnOnClick, or the labels will show a
	/// different price from the one charged.
	/// </summary>
	private void SetPriceLabel(){

        stagPrice.GetComponent<Text>().text = 1000.ToString();
        lionPrice.GetComponent<Text>().text = 1200.ToString();
        rhinoPrice.GetComponent<Text>().text = 1500.ToString();

	}

    /// <summary>
    /// Sets Variables.animalUnlock. If a quest description is open, the unlock menu is queued on it
    /// as menu number 2 instead of being opened now; otherwise the menu prefab is loaded from
    /// Resources and instantiated at once.
    /// </summary>
    private void ShowCongrats()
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
	/// Hides both the unlock panel and the lock icon of the named animal. A name other than the
	/// four listed changes nothing.
	/// </summary>
	private void SetVisibity(string animal){
		CanvasGroup cv;
		if (animal.Equals ("Stag")) {
            cv = panelUnlockStag.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;


            cv = lockStag.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;
		} 
		else if(animal.Equals ("Lion"))
        {
            cv = panelUnlockLion.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;


           cv = lockLion.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;
		}else if(animal.Equals ("Rhino")){
            cv = panelUnlockRhino.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;


            cv = lockRhino.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;
		}else if(animal.Equals ("Elephant")){
            cv = panelUnlockElephant.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;


            cv = lockElephant.GetComponent<CanvasGroup>();
            cv.alpha=0;
            cv.interactable=false;
            cv.blocksRaycasts=false;
		}

	}

	/// <summary>
	/// Applies the saved stag, lion and rhino flags at startup. An animal is skipped when its
	/// unlock panel reference is null, and in that case its lock icon is left alone too.
	/// </summary>
	private void SetVisibityInitial(){
		CanvasGroup cv;
		if (UserPrefs.isStagUnlocked) {

            if (panelUnlockStag != null)
            {
                cv = panelUnlockStag.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;


				cv = lockStag.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;
			}

		} 
		if (UserPrefs.isLionUnlocked) {

            if (panelUnlockLion != null)
            {
                cv = panelUnlockLion.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;


				cv = lockLion.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;
			}

		}
		 if (UserPrefs.isRhinoUnlocked) {

            if (panelUnlockRhino != null)
            {
                cv = panelUnlockRhino.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;


				cv = lockRhino.GetComponent<CanvasGroup>();
				cv.alpha=0;
				cv.interactable=false;
				cv.blocksRaycasts=false;
			}

		} 
	}

    /// <summary>
    /// Picks the smallest package tier that covers the shortfall. For example, 700 falls in the
    /// first tier, and 9000 skips the first two and lands in the 11000 tier. A shortfall above
    /// 40000 requests nothing.
    /// </summary>
    private void PurchasePackage(int requiredCoins)
    {
        if (requiredCoins <= 2500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins2500");
        }
        else if (requiredCoins <= 8000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins8000");
        }
        else if (requiredCoins <= 11000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins11000");
        }
        else if (requiredCoins <= 23500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins23500");
        }
        else if (requiredCoins <= 40000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins40000");
        }
    }

}
