using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the player's stealth charges and shows them on the HUD.
/// </summary>
public class StealthManager : MonoBehaviour
{
	public Text lbl_stealthCount;

	void Start()
	{
		displatytStealthLabelCount();
	}

	public void incrementStealhCount()
	{
		UserPrefs.stealthCounter++;
		UserPrefs.Save();
	}

	public void displatytStealthLabelCount()
	{
		lbl_stealthCount.text = UserPrefs.stealthCounter.ToString();
	}
}
