using UnityEngine;

/// <summary>
/// Opens the menu prefab set for each game state and closes the one it opened before.
/// </summary>
public class SubMenuManager : MonoBehaviour
{
	public GameObject[] menus = new GameObject[0];

	GameObject openMenu;

	public void SwitchMenu(GameManager.GameState state)
	{
		if (openMenu != null)
			Destroy(openMenu);
		openMenu = null;
		int index = (int)state;
		if (index < menus.Length && menus[index] != null)
			openMenu = (GameObject)Instantiate(menus[index]);
	}
}
