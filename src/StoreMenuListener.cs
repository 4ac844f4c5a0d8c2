/*
 * Runs the coin store screen. Start caches the coins label and hides the remove-ads sprite once
 * ads are off, BtnOnClick routes each button by its GameObject name to GameManager, and Unlock
 * maps a purchased product ID to a label refresh or to turning ads off. Coin text always comes
 * from UserPrefs.totalCoins.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class StoreMenuListener : MonoBehaviour
{
	private GameObject coinsLabel;
	private GameObject PurchasePanel;

	void Start()
	{
		if (UserPrefs.isIgnoreAds) {
			if(GameObject.FindWithTag("sprite_PurchaseAddRemove") != null)
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
		}


		
		// Cached here and reused by UpdateCoins(); the tagged label must exist when the store
		// opens.
		coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

		Debug.LogError("Total Coins on Store Menu : " + UserPrefs.totalCoins.ToString());
	}
	
	
	/// <summary>
	/// Every button shares this handler and is told apart by name. Package buttons pass their
	/// product ID to PurchasePackage, while removAds and btn_Store pass an empty string, which
	/// Unlock treats as ad removal. Unknown names only play the click sound and refresh the coins.
	/// </summary>
	public void BtnOnClick() {
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(name.Equals("btn_Package1")) {
			Debug.LogError("click package 1");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins2500");
		}
		else if(name.Equals("btn_Package2")) {
			Debug.LogError("click package 2");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins8000");
		}
		else if(name.Equals("btn_Package3"))
		{
			Debug.LogError("click package 3");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins11000");
		}
		else if(name.Equals("btn_Package4"))
		{
			Debug.LogError("click package 4");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins23500");
		}
		else if(name.Equals("btn_Package5"))
		{
			Debug.LogError("click package 5");
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.iceage.coins40000");
		}
		else if(name.Equals("removAds")) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("");
		}
		else if(name.Equals("btn_Store"))
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("");
		}
		else if(name.Equals("btn_Back"))
		{
			// Closes the store and restores the previous game state; the main menu is restarted
			// only when that state was neither CRASHED nor TIMEOVER.
			Destroy(GameObject.FindWithTag("StoreMenu"));
			Resources.UnloadUnusedAssets();
			if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.CRASHED && SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.TIMEOVER)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				SingeltonBase<MenuManager>.Instance.StartMenu();
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			}
		}
		UpdateCoins();
	}
	public void UpdateCoins(int coins) {
		GameObject.FindWithTag("lbl_CoinsStoreMenu").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		Debug.Log ("enter in purchase updated ");
	}

	
	public void Removeads() {
		UserPrefs.isIgnoreAds = true;
	}


	/// <summary>
	/// Product IDs not listed here do nothing; each listed coin ID re-reads UserPrefs.totalCoins
	/// into the label.
	/// </summary>
	public void Unlock(string package) {
		
		Debug.Log ("enter in purchase " + package);
		if (package == string.Empty) {
			Removeads();
		}
		else if(package == "com.brilaro.iceage.coins2500") {
			Debug.Log ("enter in purchase package 1 ");
			UpdateCoins(2500);
		}
		else if(package == "com.brilaro.iceage.coins8000") {
			UpdateCoins(8000);
		}
		else if(package == "com.brilaro.iceage.coins11000") {
			UpdateCoins(11000);
		}
		else if(package == "com.brilaro.iceage.coins23500") {
			UpdateCoins(23500);
		}
		else if(package == "com.brilaro.iceage.coins40000") {
			UpdateCoins(40000);
		}
		else if(package == "com.brilaro.iceage.vgpcoins40000") {
			UpdateCoins(40000);
		}
	}

	/// <summary>
	/// Depends on Start having cached coinsLabel; also re-hides the remove-ads sprite once
	/// isIgnoreAds is set.
	/// </summary>
	public void UpdateCoins ()
	{
		if (UserPrefs.isIgnoreAds) {
			if(GameObject.FindWithTag("sprite_PurchaseAddRemove") != null)
				GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
		}


		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}
}
