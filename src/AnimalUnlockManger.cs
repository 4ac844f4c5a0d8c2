using UnityEngine;

/// <summary>
/// Switches on the special animals in the world once they are unlocked.
/// </summary>
public class AnimalUnlockManger : MonoBehaviour
{
	public GameObject stag;
	public GameObject lion;
	public GameObject rhino;

	void Start()
	{
		if (UserPrefs.isStagUnlocked)
			ActivateStag();
		if (UserPrefs.isLionUnlocked)
			ActivateLion();
		if (UserPrefs.isRhinoUnlocked)
			ActivateRhino();
	}

	public void ActivateStag()
	{
		stag.SetActive(true);
	}

	public void ActivateLion()
	{
		lion.SetActive(true);
	}

	public void ActivateRhino()
	{
		rhino.SetActive(true);
	}
}
