/*
 * Tracks quests as lists of prey names. questInfo holds one template list per quest number, and
 * setQuestCount copies the current quest's list into selectedQuest and
 * Constants.currentQuestCount. Each updateQuest call strips "(Clone)" from the prey name, removes
 * one matching entry and lowers the count. When the count reaches 0, it grants coins and XP,
 * advances ExperienceManager.currentQuest and wraps to 0 after the last quest. It then saves,
 * reloads and refreshes the QuestUIListener. Quest state lives in static fields on Constants,
 * ExperienceManager and UserPrefs, shared with those classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
	/// <summary>
	/// Sized by Constants.totalQuests and filled in Start. Any quest number without a case in
	/// loadQuest keeps an empty list, so its count is 0 and the next updateQuest call completes it.
	/// </summary>
	public List<string>[] questInfo = new List<string>[Constants.totalQuests];
	/// <summary>
	/// This is a working copy, so removals made on kills leave the questInfo templates intact for
	/// later replays.
	/// </summary>
	private List<string> selectedQuest;
	public GameObject[] snatchQuestSpawnLocArr;
	public GameObject[] cageQuestSpawnLocArr;
	public GameObject meatSnatchLion;
	public GameObject meatSnatchBear;
	public GameObject originalWolfCage;
	public GameObject bigWolfCage;
	public GameObject roboticWolfCage;
	void Start ()
	{
		for (int i = 0; i < Constants.totalQuests; i++) {
			questInfo [i] = new List<string> ();
			loadQuest (i);
		}

		setQuestCount ();

	}

	void loadQuest (int questNumber)
	{
		switch (questNumber) {
		case 0:
			{
				questInfo [0].Add ("Deer");
				break;
			}
		case 1:
			{
				questInfo [1].Add ("Wolf");
				break;
			}
		case 2:
			{
				questInfo [2].Add ("Hare");
				break;
			}
		case 3:
			{
				questInfo [3].Add ("Wolf");
				questInfo [3].Add ("Cyclop");
				break;
			}
		case 4:
			{
				questInfo [4].Add ("Buffalo");
				break;
			}
		case 5:
			{
				questInfo [5].Add ("Bear");
				break;
			}
		case 6:
			{
				questInfo [6].Add ("Bear");
				questInfo [6].Add ("Deer");
				break;
			}
		case 7:
			{
				questInfo [7].Add ("Stag");
				break;
			}
		case 8:
			{
				questInfo [8].Add ("IceAgeMan");
				break;
			}
		case 9:
			{
				questInfo [9].Add ("Elephant");
				break;
			}
		case 10:
			{
				questInfo [10].Add ("Fox");
				break;
			}
		case 11:
			{
				questInfo [11].Add ("Civilian02_StickAttack");
				break;
			}
		case 12:
			{
				questInfo [12].Add ("Bear");
				questInfo [12].Add ("IceAgeMan");
				break;
			}
		case 13:
			{
				questInfo [13].Add ("Stag");
				questInfo [13].Add ("Cyclop");
				break;
			}
		case 14:
			{
				questInfo [14].Add ("Rhino");
				questInfo [14].Add ("Deer");
				break;
			}
		case 15:
			{
				questInfo [15].Add ("Sabertooth");
				questInfo [15].Add ("Civilian02_StickAttack");
				break;
			}
		case 16:
			{
				questInfo [16].Add ("Rhino");
				questInfo [16].Add ("Fox");
				break;
			}
		case 17:
			{
				questInfo [17].Add ("IceAgeMan");
				questInfo [17].Add ("Hare");
				break;
			}
		case 18:
			{
				questInfo [18].Add ("Stag");
				questInfo [18].Add ("Bear");
				break;
			}
		case 19:
			{
				questInfo [19].Add ("Elephant");
				questInfo [19].Add ("Buffalo");
				break;
			}
		default:
			break;
		
		}


	}

	public void updateQuest (string preyName)
	{

		QuestUIListener questUI = GameObject.FindWithTag ("QuestPanel").GetComponent <QuestUIListener> ();
		string remove = "(Clone)";
		int index = preyName.IndexOf (remove);
		// For example, "Deer(Clone)" becomes "Deer". Only the first "(Clone)" is removed.
		string killedPrey = (index < 0) ? preyName : preyName.Remove (index, remove.Length);
		if (selectedQuest.Any (s => s.Equals (killedPrey))) {
			Constants.currentQuestCount--;
			setQuestUI (killedPrey);
			// Only one entry is removed per kill, so quest 6 ("Bear", "Deer") needs both kills.
			// Breaking right after Remove stops the foreach before it steps over the changed list,
			// which would throw.
			foreach (string q in selectedQuest) {
				if (q.Equals (killedPrey)) {
					selectedQuest.Remove (q);
					break;
				}
			}
		}

		// This check runs on every call, even when the kill matched nothing.
		if (Constants.currentQuestCount <= 0) {
			if (ExperienceManager.currentQuest == 0) {
				GAManager.Instance.LogDesignEvent ("Tutorial::Quest1::KillMouse");
			}
			GameManager.Instance.ChangeState (GameManager.SoundState.QUESTCOMPLETIONSOUND);
			// XP is computed before the increment: finishing quest 0 gives 20 and finishing quest
			// 4 gives 100.
			int xp = 20 * (ExperienceManager.currentQuest + 1);
			ExperienceManager.currentQuest++;
			questUI.ShowDescriptionPanel ();
			questUI.SendMessage ("BlinkQuestPanel");
			if (ExperienceManager.currentQuest > 0) {
				// After quest 0 is finished, currentQuest is 1, so this logs
				// "Tutorial::Quest2::Complete".
				GAManager.Instance.LogDesignEvent ("Tutorial::Quest" + ((ExperienceManager.currentQuest) + 1) + "::Complete");
			}
			UserPrefs.totalCoins += 10;
			UserPrefs.Save ();
			// The wrap must come before setQuestCount below, which indexes questInfo[currentQuest]
			// and would go out of range at totalQuests.
			if (ExperienceManager.currentQuest >= Constants.totalQuests) {
				resetGameQuests ();
			}

			GetComponent <ExperienceManager> ().saveQuest ();
			GetComponent <ExperienceManager> ().loadQuest ();
			setQuestCount ();
			questUI.setCountsToDefaults ();
			questUI.setUIComponents ();

			GetComponent <ExperienceManager> ().saveExp (xp);

		}

	}

	void spawnCarrion ()
	{
		//Destroy carrion on level up to 14
		if(ExperienceManager.currentQuest == 14) {
			GameObject[] deadAnimalArr = GameObject.FindGameObjectsWithTag("DeadAnimal");
			if(deadAnimalArr.Length > 0){
				foreach(GameObject deadAnimalObj in deadAnimalArr){
					Destroy (deadAnimalObj.transform.parent.gameObject);
				}
			}
		}


		// The integer Range excludes its upper bound, so this yields 0 or 1.
		int randomSnatch = UnityEngine.Random.Range (0, 2);    
		GameObject quest4Snatch;
		if (randomSnatch == 0) {
			quest4Snatch = meatSnatchLion;
		} else {
			quest4Snatch = meatSnatchBear;
		}

		for (int i = 0; i < snatchQuestSpawnLocArr.Length; i++) {
			Instantiate (quest4Snatch, snatchQuestSpawnLocArr [i].transform.position, Quaternion.identity);
		}
	}
	
	void spawnCage ()
	{
		//Destroy cages on level up to 11
		if(ExperienceManager.currentQuest == 11) {
			GameObject[] cageArr = GameObject.FindGameObjectsWithTag("Cage");
			if(cageArr.Length > 0){
				foreach(GameObject cageObj in cageArr){
					Destroy (cageObj);
				}
			}
		}
		
		// wolf classes
		Debug.LogError ("PlayerID " + UserPrefs.playerID);
		if (UserPrefs.playerID == 0) {
			for (int i = 0; i < cageQuestSpawnLocArr.Length; i++) {
				Instantiate (originalWolfCage, cageQuestSpawnLocArr [i].transform.position, Quaternion.identity);
			}
		}
		else if(UserPrefs.playerID == 1){
			for (int i = 0; i < cageQuestSpawnLocArr.Length; i++) {
				Instantiate (bigWolfCage, cageQuestSpawnLocArr [i].transform.position, Quaternion.identity);
			}
		}
		else if(UserPrefs.playerID == 2){
			for (int i = 0; i < cageQuestSpawnLocArr.Length; i++) {
				Instantiate (roboticWolfCage, cageQuestSpawnLocArr [i].transform.position, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// ExperienceManager.currentQuest must lie in 0 to totalQuests-1 when this runs.
	/// </summary>
	public void setQuestCount ()
	{

		List<string> sampleQuest = questInfo [ExperienceManager.currentQuest];
		Constants.currentQuestCount = sampleQuest.Count;
		selectedQuest = new List<string> (sampleQuest);

	}

	void resetGameQuests ()
	{
		ExperienceManager.currentQuest = 0;
		// Counts how many times the full quest list has been finished.
		UserPrefs.questIterations++;
	
		QuestUIListener questUI = GameObject.FindWithTag ("QuestPanel").GetComponent <QuestUIListener> ();
		GetComponent <ExperienceManager> ().saveQuest ();
		GetComponent <ExperienceManager> ().loadQuest ();
		setQuestCount ();
		questUI.setCountsToDefaults ();
		questUI.setUIComponents ();
		UserPrefs.Save ();
	}

	private void setQuestUI (string killedPrey)
	{
		QuestUIListener quiManager = GameObject.FindWithTag ("QuestPanel").GetComponent <QuestUIListener> ();
		// This maps each name to its counter on the panel. "Cyclop" raises evilmanCount. A name
		// with no branch only refreshes the UI.
		if (killedPrey.Equals ("Bear")) {
			quiManager.bearCount++;
		} else if (killedPrey.Equals ("Rhino")) {
			quiManager.rhinoCount++;

		} else if (killedPrey.Equals ("Wolf")) {
			quiManager.wolfCount++;

		} else if (killedPrey.Equals ("Lion")) {
			quiManager.lionCount++;

		} else if (killedPrey.Equals ("Lioness")) {
			quiManager.lionessCount++;

		} else if (killedPrey.Equals ("Buffalo")) {
			quiManager.buffaloCount++;

		} else if (killedPrey.Equals ("Deer")) {
			quiManager.deerCount++;

		} else if (killedPrey.Equals ("Stag")) {
			quiManager.stagCount++;

		} else if (killedPrey.Equals ("Hare")) {
			quiManager.hareCount++;

		} else if (killedPrey.Equals ("Sheep")) {
			quiManager.sheepCount++;

		} else if (killedPrey.Equals ("Zebra")) {
			quiManager.zebraCount++;

		} else if (killedPrey.Equals ("Fox")) {
			quiManager.foxCount++;

		} else if (killedPrey.Equals ("Stegosaurus")) {
			quiManager.stegosaurusCount++;

		} else if (killedPrey.Equals ("Sabertooth")) {
			quiManager.sabertoothCount++;

		} else if (killedPrey.Equals ("Goat")) {
			quiManager.goatCount++;

		} else if (killedPrey.Equals ("Compsognathus")) {
			quiManager.compsognathusCount++;

		} else if (killedPrey.Equals ("Parasaurolophus")) {
			quiManager.parasaurolophusCount++;

		} else if (killedPrey.Equals ("Velociraptor")) {
			quiManager.velociraptorCount++;

		} else if (killedPrey.Equals ("Diplodocus")) {
			quiManager.diplodocusCount++;

		} else if (killedPrey.Equals ("Rhino")) {
			quiManager.rhinoCount++;

		} else if (killedPrey.Equals ("Elephant")) {
			quiManager.elephantCount++;

		} else if (killedPrey.Equals ("Cyclop")) {
			quiManager.evilmanCount++;

		} 
		quiManager.setUIComponents ();
	}

}
