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
		Activate(stag);
	}

	public void ActivateLion()
	{
		Activate(lion);
	}

	public void ActivateRhino()
	{
		Activate(rhino);
	}

	/// <summary>Switches the animal on and has the radar search again, so it shows there.</summary>
	void Activate(GameObject animal)
	{
		animal.SetActive(true);
		GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
	}
}
