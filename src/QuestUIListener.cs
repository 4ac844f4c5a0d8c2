/*
 * Drives the quest HUD and its matching quest-detail panel. On Start it builds sprite lookup keys,
 * shows the quest number and reward for ExperienceManager.currentQuest, and fills up to two
 * objective slots per quest from a switch over that index. Each slot pairs an icon from
 * ReferenceScript.GetSprite with either a progress label built from a public counter (HUD) or a
 * task sentence (detail panel). Slots are shown or hidden through their CanvasGroup alpha.
 * setCountsToDefaults zeroes every counter and refreshes the header labels, BlinkQuestPanel starts
 * a timed flash of this object's CanvasGroup driven from LateUpdate and Invoke, and the show/hide
 * pair toggles the detail panel's Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIListener : MonoBehaviour {


	/// <summary>
	/// HUD objective icons; each Image must carry a CanvasGroup, which Start caches as panel_1 to
	/// panel_3 so a slot can be shown or hidden.
	/// </summary>
	public Image image_1;
	public Image image_2;
	public Image image_3;

	public Text lbl_1;
	public Text lbl_2;
	public Text lbl_3;
	public Text lbl_reward;

	/// <summary>
	/// The same three slots in the quest-detail panel, cached into qdpanel_1 to qdpanel_3 the same
	/// way.
	/// </summary>
	public Image qdimage_1;
	public Image qdimage_2;
	public Image qdimage_3;
	
	public Text qdlbl_1;
	public Text qdlbl_2;
	public Text qdlbl_3;
	public Text qdlbl_reward;
	

	/// <summary>
	/// Object whose Animator takes the goHide bool set by ShowDescriptionPanel and
	/// HideDescriptionPanel.
	/// </summary>
	public GameObject questDetail;

	public GameObject panel_nextQuest;
	public Text lbl_nextQuest;
	public Text lbl_questNumber;
	public Text lbl_specialQuest;
	public CanvasGroup panel_specialQuest;

	public GameObject qdpanel_nextQuest;
	public Text qdlbl_nextQuest;
	public Text qdlbl_questNumber;
	public Text qdlbl_specialQuest;
	public CanvasGroup qdpanel_specialQuest;

	/// <summary>
	/// Cached in Start; setUIComponents writes alpha 1 to show a slot and 0 to hide it.
	/// </summary>
	private CanvasGroup panel_1;
	private CanvasGroup panel_2;
	private CanvasGroup panel_3;

	
	private CanvasGroup qdpanel_1;
	private CanvasGroup qdpanel_2;
	private CanvasGroup qdpanel_3;
	
	

	#region Textures
	/// <summary>
	/// Sprite lookup keys passed to ReferenceScript.GetSprite; they stay null until
	/// getspritetextures runs, and a key's value can differ from its field name, e.g. hare holds
	/// rabbit.
	/// </summary>
	private string lion;
	private string lioness;
	private string bear;
	private string buffalo;
	private string zebra;
	private string rhino;
	private string elephant;

	private string fox;
	private string wildcat;
	private string deer;
	private string snake;
	private string wolf;
	private string stag;

	private string sheep;
	private string goat;
	private string stickman;
	private string iceAgeman;
	private string evilman;
	
	private string hare;
	private string rat;

	private string compsognathus;
	private string diplodocus;
	private string parasaurolophus;
	private string sabertooth;
	private string stegosaurus;
	private string velociraptor;
	#endregion Textures

	#region QuestCounter
	/// <summary>
	/// Per-target progress counters shown as count / 1 in the HUD labels; setCountsToDefaults
	/// zeroes all of them.
	/// </summary>
	public int ratCount;
	public int hareCount;

	public int compsognathusCount;
	public int diplodocusCount;
	public int parasaurolophusCount;
	public int sabertoothCount;
	public int stegosaurusCount;
	public int velociraptorCount;

	public int anacondaCount;
	public int wildCatCount;
	public int foxCount;
	public int deerCount;
	public int wolfCount;
	public int stagCount;

	public int sheepCount;
	public int goatCount;
	public int stickmanCount;
	public int iceAgemanCount;
	public int evilmanCount;

	public int lionCount;
	public int lionessCount;
	public int bearCount;
	public int zebraCount;
	public int buffaloCount;
	public int rhinoCount;
	public int elephantCount;

	public int carrionCount;
	public int beehiveCount;

	public int cyclopCount;
	#endregion QuestCounter

	/// <summary>
	/// Flash state: isBlink turns the flash on, fadeHealth marks a dim/restore cycle in progress so
	/// LateUpdate starts only one at a time, and stopBlink marks that the five-second StopBlinking
	/// timer is already scheduled.
	/// </summary>
	private bool isBlink = false;
	private bool fadeHealth = false;
	private bool stopBlink = false;

	// Quest description panel open/close
	private bool isQuestDescriptionAlive = false;
	public bool IsQuestDescriptionAlive {
		get { return this.isQuestDescriptionAlive; }
		set { this.isQuestDescriptionAlive = value; }
	}

	/// <summary>
	/// Found by the Referrer tag in Start; every GetSprite call needs it, so it is assigned before
	/// setUIComponents runs.
	/// </summary>
	ReferenceScript references;
	/// <summary>
	/// Order matters: references and the sprite keys must be ready before setUIComponents looks up
	/// sprites, and loadQuest is called before currentQuest is read for the labels and rewards.
	/// </summary>
	void Start() {
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		this.isBlink = false;
		this.fadeHealth = false;
		this.stopBlink = false;
		getspritetextures();
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest();

		// Only the first slot starts visible; slots two and three and the special-quest panel are
		// hidden until a quest case turns them on.
		panel_1 = image_1.GetComponent<CanvasGroup>();
		panel_2 = image_2.GetComponent<CanvasGroup>();
		panel_3 = image_3.GetComponent<CanvasGroup> ();
		panel_2.alpha = 0;
		panel_3.alpha = 0;
		panel_specialQuest.alpha = 0;

		qdpanel_1 = qdimage_1.GetComponent<CanvasGroup>();
		qdpanel_2 = qdimage_2.GetComponent<CanvasGroup>();
		qdpanel_3 = qdimage_3.GetComponent<CanvasGroup> ();
		qdpanel_2.alpha = 0;
		qdpanel_3.alpha = 0;
		qdpanel_specialQuest.alpha = 0;

		// currentQuest is zero-based, so quest 0 shows as Quest: 1 / totalQuests.
		int questNumber = ExperienceManager.currentQuest + 1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: " + questNumber + " / " + Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + questNumber + " / " + Constants.totalQuests;

		// Rewards grow linearly with the quest index: quest 0 gives 10 XP and 25 coins, quest 4
		// gives 50 XP and 125 coins.
		int xpReward = 10 * (ExperienceManager.currentQuest + 1);
		int coinReward  = 25 + 25 * ExperienceManager.currentQuest;

		lbl_reward.GetComponent<Text>().text = "Reward:  " + xpReward + " XP \nCoins:  " + coinReward.ToString() + " coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  " + xpReward + " XP \nCoins:  " + coinReward.ToString() + " coins";

		setUIComponents();
	}
	
	/// <summary>
	/// Fills the sprite key fields; must run before any GetSprite call that uses them.
	/// </summary>
	private void getspritetextures() {
		lion = "lion";
		lioness = "lioness";
		bear = "bear";
		buffalo = "buffalo";
		zebra = "zebra";
		rhino = "Rhino";
		elephant = "elephant";
		fox = "fox";
		wildcat = "cat";
		deer = "deer";
		snake = "snake";
		wolf = "wolf";
		goat = "goat";
		stag = "stag";
		hare = "rabbit";
		rat = "mouse";
		sheep = "sheep";
		diplodocus = "diplodocus";
		parasaurolophus = "parasaurolophus";
		sabertooth = "sabertooth";
		stegosaurus = "stegosaurus";
		velociraptor = "velociraptor";
		compsognathus = "compsognathus";		
		stickman = "Civilian02_StickAttack";
		iceAgeman = "native";
		evilman = "mintour";
	}	



	/// <summary>
	/// While isBlink is set, this schedules StopBlinking once, five seconds later, and runs one
	/// fade cycle at a time. Alpha drops to 0.5 here, ResetFadeHealth restores it to 1 after 0.5 s,
	/// and SetFadeHealth clears fadeHealth after another 0.5 s so the next frame dims again. One
	/// cycle lasts about a second, giving roughly five flashes.
	/// </summary>
	void LateUpdate() {
		if (isBlink == true) {
			if(stopBlink == false)
			{
				Invoke ("StopBlinking", 5);
				stopBlink = true;
			}

			if (fadeHealth == false) {
				GetComponent<CanvasGroup>().alpha = 0.5f;
				fadeHealth = true;
				Invoke ("ResetFadeHealth", 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Restores full alpha, and half a second later lets LateUpdate start the next dim by clearing
	/// fadeHealth.
	/// </summary>
	private void ResetFadeHealth() {
		GetComponent<CanvasGroup>().alpha = 1f;
		Invoke ("SetFadeHealth", 0.5f);
	}
	
	private void SetFadeHealth() {
		fadeHealth = false;
	}

	/// <summary>
	/// Ends the flash and clears stopBlink so a later BlinkQuestPanel schedules a fresh five-second
	/// timer; a cycle already under way still finishes and leaves alpha at 1.
	/// </summary>
	private void StopBlinking() {
		isBlink = false;
		stopBlink = false;
	}



	/// <summary>
	/// Picks the objectives for ExperienceManager.currentQuest (0 to 19); any other index matches
	/// no case and leaves every slot as it was. Each case sets the HUD icon and count / 1 label
	/// plus the detail icon and task text. Cases that do not touch panel_2 keep whatever alpha the
	/// previous call left, so for quests 1 and 2 slot two stays hidden only because Start or quest
	/// 0 hid it.
	/// </summary>
	public void setUIComponents() {
		switch(ExperienceManager.currentQuest) {
		
		case 0:
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			// Only the first quest opens the detail panel automatically.
			ShowDescriptionPanel();

			image_1.sprite = references.GetSprite(deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(deer);
			qdlbl_1.GetComponent<Text>().text = "Kill and Eat a Deer";
			break;
		case 1:
			image_1.sprite = references.GetSprite(wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1"; 
			
			qdimage_1.sprite = references.GetSprite(wolf);
			qdlbl_1.GetComponent<Text>().text = "Fight with a Wolf";
			break;
		case 2:
			image_1.sprite = references.GetSprite(hare);
			lbl_1.GetComponent<Text>().text = hareCount + " / 1";

			qdimage_1.sprite = references.GetSprite(hare);
			qdlbl_1.GetComponent<Text>().text = "Kill one Hare";
			break;
		case 3:
			image_1.sprite = references.GetSprite(wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1"; 
			// Two-target quest: slot two is made visible in both panels and filled with the second
			// target.
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(evilman);
			lbl_2.GetComponent<Text>().text = evilmanCount + " / 1";

			qdimage_1.sprite = references.GetSprite(wolf);
			qdlbl_1.GetComponent<Text>().text = "Defeat a Wolf";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(evilman);
			qdlbl_2.GetComponent<Text>().text = "Face the Cyclope"; 
			break;

		case 4:
			image_1.sprite = references.GetSprite(buffalo);
			lbl_1.GetComponent<Text>().text = buffaloCount + " / 1"; 
			// Hides slot two again after quest 3's two-target layout.
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;

			qdimage_1.sprite = references.GetSprite(buffalo);
			qdlbl_1.GetComponent<Text>().text = "kill a Buffalo";
			break;
		case 5:
			image_1.sprite = references.GetSprite(bear);
			lbl_1.GetComponent<Text>().text = bearCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(bear);
			qdlbl_1.GetComponent<Text>().text = "Kill one bear";
			break;
		case 6:
			image_1.sprite = references.GetSprite(bear);
			lbl_1.GetComponent<Text>().text = bearCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(deer);
			lbl_2.GetComponent<Text>().text = deerCount + " / 1";

			qdimage_1.sprite = references.GetSprite(bear);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Bear";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(deer);
			qdlbl_2.GetComponent<Text>().text = "Kill a Deer";
			break;
		case 7:
			image_1.sprite = references.GetSprite(stag);
			lbl_1.GetComponent<Text>().text = stagCount + " / 1"; 
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			qdimage_1.sprite = references.GetSprite(stag);
			qdlbl_1.GetComponent<Text>().text = "Kill one Stag";
			break;
		case 8:
			image_1.sprite = references.GetSprite(iceAgeman);
			lbl_1.GetComponent<Text>().text = iceAgemanCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(iceAgeman);
			qdlbl_1.GetComponent<Text>().text = "Kill a IceAge Man";
			break;
		case 9:
			image_1.sprite = references.GetSprite(elephant);
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(elephant);
			qdlbl_1.GetComponent<Text>().text = "Find and kill a Elephant";
			break;
		case 10:
			image_1.sprite = references.GetSprite(fox);
			lbl_1.GetComponent<Text>().text = foxCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(fox);
			qdlbl_1.GetComponent<Text>().text = "Kill a Fox";
			break;
		case 11:
			image_1.sprite = references.GetSprite(stickman);
			lbl_1.GetComponent<Text>().text = stickmanCount + " / 1"; 

			qdimage_1.sprite = references.GetSprite(stickman);
			qdlbl_1.GetComponent<Text>().text = "Kill one Stickman";
			break;
		case 12:
			image_1.sprite = references.GetSprite(bear);
			lbl_1.GetComponent<Text>().text = bearCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(iceAgeman);
			lbl_2.GetComponent<Text>().text = iceAgemanCount + " / 1";

			qdimage_1.sprite = references.GetSprite(bear);
			qdlbl_1.GetComponent<Text>().text = "Fight with a Bear";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(iceAgeman);
			qdlbl_2.GetComponent<Text>().text = "Kill a IceAge Man";
			break;
		case 13:
			image_1.sprite = references.GetSprite(stag);
			lbl_1.GetComponent<Text>().text = stagCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(evilman);
			lbl_2.GetComponent<Text>().text = evilmanCount + " / 1";

			qdimage_1.sprite = references.GetSprite(stag);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Stag";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(evilman);
			qdlbl_2.GetComponent<Text>().text = "Kill a Cyclope"; 
			break;
		case 14:
			image_1.sprite = references.GetSprite(rhino);
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(deer);
			lbl_2.GetComponent<Text>().text = deerCount + " / 1";

			qdimage_1.sprite = references.GetSprite(rhino);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Rhino"; 
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(deer);
			qdlbl_2.GetComponent<Text>().text = "Kill a Deer";
			break;
		case 15:
			// From here on, each case also forces slot one visible in both panels.
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(sabertooth);
			lbl_1.GetComponent<Text>().text = sabertoothCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(stickman);
			lbl_2.GetComponent<Text>().text = stickmanCount + " / 1";

			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(sabertooth);
			qdlbl_1.GetComponent<Text>().text = "Defeat a Sabertooth"; 
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(stickman);
			qdlbl_2.GetComponent<Text>().text = "Fight a Stickman"; 
			break;
		case 16:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(rhino);
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(fox);
			lbl_2.GetComponent<Text>().text = foxCount + " / 1";

			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(rhino);
			qdlbl_1.GetComponent<Text>().text = "Kill an Rhino";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(fox);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Fox"; 
			break;
		case 17:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(iceAgeman);
			lbl_1.GetComponent<Text>().text = iceAgemanCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(hare);
			lbl_2.GetComponent<Text>().text = hareCount + " / 1";

			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(iceAgeman);
			qdlbl_1.GetComponent<Text>().text = "Kill a iceAgeman";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(hare);
			qdlbl_2.GetComponent<Text>().text = "Eat one Hare"; 
			break;
		case 18:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(stag);
			lbl_1.GetComponent<Text>().text = stagCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(bear);
			lbl_2.GetComponent<Text>().text = bearCount + " / 1";
	
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(stag);
			qdlbl_1.GetComponent<Text>().text = "Kill a Stag";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(bear);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Bear"; 
			break;
		case 19:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite(elephant);
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1"; 
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite(buffalo);
			lbl_2.GetComponent<Text>().text = buffaloCount + " / 1";

			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite(elephant);
			qdlbl_1.GetComponent<Text>().text = "Fight with a Elephant";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite(buffalo);
			qdlbl_2.GetComponent<Text>().text = "Hunt a buffalo"; 
			break;

		}
	}

	/// <summary>
	/// Plays the panel's show state by clearing goHide and records it as open in
	/// IsQuestDescriptionAlive.
	/// </summary>
	public void ShowDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide", false);
		isQuestDescriptionAlive = true;
	}

	public void HideDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide", true);
		isQuestDescriptionAlive = false;
	}

	/// <summary>
	/// Starts the flash only when none is running; calling it again mid-flash does not extend the
	/// five-second window.
	/// </summary>
	public void BlinkQuestPanel() {
		if (isBlink == false) {
			isBlink = true;
		}
	}

	/// <summary>
	/// Refreshes the quest number and reward labels from currentQuest, zeroes every counter and
	/// clears Constants.isDiggingDone; it does not call setUIComponents, so the objective labels
	/// keep their old text until that runs.
	/// </summary>
	public void setCountsToDefaults() {

		int xpReward = 10 * (ExperienceManager.currentQuest + 1);
		int coinReward  = 25 + 25 * ExperienceManager.currentQuest;
		lbl_reward.GetComponent<Text>().text = "Reward:  " + xpReward + " XP \nCoins:  " + coinReward.ToString() + " coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  " + xpReward + " XP \nCoins:  " + coinReward.ToString() + " coins";


		int questNumber = ExperienceManager.currentQuest + 1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: " + questNumber + " / " + Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + questNumber + " / " + Constants.totalQuests;
		
		anacondaCount = 0;
		stickmanCount = 0;
		iceAgemanCount = 0;
		evilmanCount = 0;
		ratCount = 0;
		hareCount = 0;
		compsognathusCount = 0;
		diplodocusCount = 0;
		parasaurolophusCount = 0;
		sabertoothCount = 0;
		stegosaurusCount = 0;
		velociraptorCount = 0;
		wildCatCount = 0;
		foxCount = 0;
		deerCount = 0; 
		wolfCount = 0;
		stagCount = 0;
		sheepCount = 0;
		goatCount = 0;
		lionCount = 0;
		bearCount = 0;
		zebraCount = 0;
		buffaloCount = 0;
		carrionCount = 0;
		beehiveCount = 0;
		lionessCount = 0;		
		rhinoCount = 0;		
		elephantCount = 0;	
		
		cyclopCount = 0;

		Constants.isDiggingDone = false;
		Invoke ("ResetText", 5f);
	}
	
	private void ResetText()
	{
	}
}
