/*
 * Keeps progress and settings in static fields. Load fills them from PreviewLabs PlayerPrefs, and
 * Save writes them back under keys equal to the field names and then flushes. The initializers
 * match the defaults Load uses for missing keys, so values read before Load are those of a fresh
 * install. Load overwrites every saved field, so unsaved changes are lost if it runs again.
 */
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The saved player settings and progress.
/// </summary>
public static class UserPrefs
{
	/// <summary>
	/// This field is not among the saved keys, so Load and Save leave it alone and it keeps its
	/// compiled value.
	/// </summary>
	public static bool isAmazonBuild = false;

	public static int accelerometerFactor = 2;
	public static int currentLevel = 1;
	public static int currentEpisode = 1;
	public static int remainingAnimalsToUnlock = 3;
	public static int playerID;
	public static int totalCoins;
	public static int coinsCollected;
	public static int questIterations;
	public static int stealthCounter;
	public static int tutorialLevel;
	public static int tutorialLevelCheck;
	public static bool tutorialDone;
	public static bool isStagUnlocked;
	public static bool isLionUnlocked;
	public static bool isRhinoUnlocked;
	public static bool supportAnimal1;
	public static bool supportAnimal2;
	public static bool isIgnoreAds;
	public static bool isCoinsPurchsed;
	public static bool isRatesUS;
	public static bool openDoor;
	public static bool closeDoor;

	public static void Load()
	{
		// Only these four keys have non-zero defaults: a missing key gives 2, 1, 1 and 3, the same
		// values as the initializers above.
		accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 2);
		currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
		currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
		remainingAnimalsToUnlock = PlayerPrefs.GetInt("remainingAnimalsToUnlock", 3);
		// Keys without a default give 0, and the bool keys below give false.
		playerID = PlayerPrefs.GetInt("playerID");
		totalCoins = PlayerPrefs.GetInt("totalCoins");
		coinsCollected = PlayerPrefs.GetInt("coinsCollected");
		questIterations = PlayerPrefs.GetInt("questIterations");
		stealthCounter = PlayerPrefs.GetInt("stealthCounter");
		tutorialLevel = PlayerPrefs.GetInt("tutorialLevel");
		tutorialLevelCheck = PlayerPrefs.GetInt("tutorialLevelCheck");
		tutorialDone = PlayerPrefs.GetBool("tutorialDone");
		isStagUnlocked = PlayerPrefs.GetBool("isStagUnlocked");
		isLionUnlocked = PlayerPrefs.GetBool("isLionUnlocked");
		isRhinoUnlocked = PlayerPrefs.GetBool("isRhinoUnlocked");
		supportAnimal1 = PlayerPrefs.GetBool("supportAnimal1");
		supportAnimal2 = PlayerPrefs.GetBool("supportAnimal2");
		isIgnoreAds = PlayerPrefs.GetBool("isIgnoreAds");
		isCoinsPurchsed = PlayerPrefs.GetBool("isCoinsPurchsed");
		isRatesUS = PlayerPrefs.GetBool("isRatesUS");
		openDoor = PlayerPrefs.GetBool("openDoor");
		closeDoor = PlayerPrefs.GetBool("closeDoor");
	}

	public static void Save()
	{
		// Every key Load reads is written here, so a new field must be added to both methods under
		// the same key.
		PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt("remainingAnimalsToUnlock", remainingAnimalsToUnlock);
		PlayerPrefs.SetInt("playerID", playerID);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt("questIterations", questIterations);
		// StealthManager increments stealthCounter and then calls this method, so every other
		// field is written at that time as well.
		PlayerPrefs.SetInt("stealthCounter", stealthCounter);
		// tutorialLevel is the index that TutorialScript.NextTut shows.
		PlayerPrefs.SetInt("tutorialLevel", tutorialLevel);
		PlayerPrefs.SetInt("tutorialLevelCheck", tutorialLevelCheck);
		PlayerPrefs.SetBool("tutorialDone", tutorialDone);
		PlayerPrefs.SetBool("isStagUnlocked", isStagUnlocked);
		PlayerPrefs.SetBool("isLionUnlocked", isLionUnlocked);
		PlayerPrefs.SetBool("isRhinoUnlocked", isRhinoUnlocked);
		PlayerPrefs.SetBool("supportAnimal1", supportAnimal1);
		PlayerPrefs.SetBool("supportAnimal2", supportAnimal2);
		PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
		PlayerPrefs.SetBool("isCoinsPurchsed", isCoinsPurchsed);
		PlayerPrefs.SetBool("isRatesUS", isRatesUS);
		PlayerPrefs.SetBool("openDoor", openDoor);
		PlayerPrefs.SetBool("closeDoor", closeDoor);
		// The Set calls above only change the cached values; Flush stores them.
		PlayerPrefs.Flush();
	}
}
