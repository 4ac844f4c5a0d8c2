using UnityEngine;

/// <summary>
/// Passes purchase results to the open store menu and opens the main menu.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public void PurchaseProductResult(string package, bool result)
	{
		StoreMenuListener store = FindObjectOfType<StoreMenuListener>();
		if (store != null)
			store.Unlock(package);
	}

	public void StartMenu()
	{
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu(GameManager.GameState.MAINMENU);
	}
}
