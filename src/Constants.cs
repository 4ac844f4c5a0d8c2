/// <summary>
/// Game-wide values and shared run-time flags.
/// </summary>
public static class Constants
{
	public static int totalQuests = 20;
	/// <summary>
	/// Statics that are not constant are shared run-time state; they keep their values for the
	/// whole process, including across scene loads.
	/// </summary>
	public static int currentQuestCount;
	public static int currentAnimalPanel;
	public static int currentPackageCoins;
	public static bool ChallengeState;
	public static int ChallengeReward = 100;
	public static bool PlayFirstTime;
	public static bool MoveFirstTime;
	public static bool isDiggingDone;
	public static bool neverrateus;
	/// <summary>
	/// Default movement speeds of 2, 1.5 and 1.5.
	/// </summary>
	public static float updatedHareSpeed = 2f;
	public static float updatedRatSpeed = 1.5f;
	public static float updatedSheepSpeed = 1.5f;
	/// <summary>
	/// A one-by-one table holding the single value 90.
	/// </summary>
	public static float[,] timePerLevel = { { 90f } };
	/// <summary>
	/// Four tip strings, at indexes 0 to 3.
	/// </summary>
	public static string[] tips = {
		"Attack your prey, then eat its body to restore your health.",
		"Run to catch fast prey, but watch out: some animals strike back.",
		"Hold the dig button near a burrow to dig it out.",
		"Sleep at a sleeping place to restore your health."
	};
}
