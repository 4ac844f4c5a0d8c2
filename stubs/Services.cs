// Stand-ins for the ad (MoPub), billing (Google IAB) and leaderboard and sign-in services,
// which are not here. These are plain stand-ins, not rebuilt services: each call is printed
// with Debug.Log; the ad one keeps MoPubManager.INTERSTITIAL_AD_STATE, billing answers unpaid
// and restores nothing, and sign-in is refused.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public void ShowMopubAdOnMainMenuScreen()
	{
		Show("ShowMopubAdOnMainMenuScreen");
	}

	public void DisplayAd()
	{
		Show("DisplayAd");
	}

	public void RequestForMopubAd()
	{
		Debug.Log("Ads: RequestForMopubAd");
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
	}

	public void ShowMopubAdOnLevelEnd()
	{
		Show("ShowMopubAdOnLevelEnd");
	}

	public void removeAds()
	{
		UserPrefs.isIgnoreAds = true;
		Debug.Log("Ads: removeAds");
	}

	void Show(string call)
	{
		Debug.Log("Ads: " + call);
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.DISPLAYED;
	}
}

public class StoreManager : MonoBehaviour
{
	// The billing stand-in answers unpaid. Only a test's own call may set this to make it
	// answer paid; nothing in the game sets it.
	public bool answerPaid = false;

	public void PurchasePackage(string package)
	{
		Debug.Log("Store: PurchasePackage " + package + ": " + (answerPaid ? "paid" : "unpaid"));
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(package, answerPaid);
	}

	public void RestoreCompletedTransactions()
	{
		Debug.Log("Store: RestoreCompletedTransactions: nothing to restore");
	}
}

public static class GoogleIAB
{
	public static void consumeProduct(string productId)
	{
		Debug.Log("GoogleIAB: consumeProduct " + productId);
	}
}

public class GCManager : MonoBehaviour
{
	public void ShowLeaderBoard()
	{
		Debug.Log("GC: ShowLeaderBoard");
	}

	public void ShowAchievements()
	{
		Debug.Log("GC: ShowAchievements");
	}

	public void ValidateScore(long vehiclesParked, long coinsCollected)
	{
		Debug.Log("GC: ValidateScore " + vehiclesParked + " " + coinsCollected);
	}

	public void ValidateAchievement()
	{
		Debug.Log("GC: ValidateAchievement");
	}

	public void GoogleSignIn()
	{
		Debug.Log("GC: GoogleSignIn refused: the sign-in service is not here");
	}
}
