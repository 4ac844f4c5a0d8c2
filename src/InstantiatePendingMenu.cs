using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a menu that waits for the quest description to close, and opens it then.
/// </summary>
public class InstantiatePendingMenu : MonoBehaviour
{
	public bool Unlock_menu;
	public int Menu_Num;

	public void instantiateUnlockMenu()
	{
		if (Menu_Num == 0)
			openMenu("uGUIMenus/LevelAnimalUnlock", "Attack Power activated.\n Attack damage enhanced.");
		else if (Menu_Num == 1)
			openMenu("uGUIMenus/LevelAnimalUnlock", "Stealth Power +1.\n Use stealth to silently kill preys.");
		else if (Menu_Num == 2)
			openMenu("uGUIMenus/LevelAnimalUnlock", null);
		else if (Menu_Num == 3)
			openMenu("uGUIMenus/LevelComplete", null);
		Unlock_menu = false;
	}

	void openMenu(string path, string label)
	{
		Instantiate(Resources.Load(path));
		if (label != null)
			GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = label;
	}
}
