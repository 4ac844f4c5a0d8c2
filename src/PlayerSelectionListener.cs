using UnityEngine;

/// <summary>
/// Shows the stats panel of the selected animal.
/// </summary>
public class PlayerSelectionListener : MonoBehaviour
{
	public GameObject[] statsPanels;

	public void SetStats(int id)
	{
		for (int i = 0; i < statsPanels.Length; i++)
			statsPanels[i].SetActive(i == id);
	}
}
