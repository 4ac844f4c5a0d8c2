using UnityEngine;

/// <summary>
/// The time of day and the night effect.
/// </summary>
public class DayNightController : MonoBehaviour
{
	public enum DayPhase { Dawn, Day, Dusk, Night }

	public DayPhase currentPhase = DayPhase.Day;
	public GameObject nightEffect;

	public void SetNight()
	{
		currentPhase = DayPhase.Night;
		nightEffect.SetActive(true);
	}

	public void SetDay()
	{
		currentPhase = DayPhase.Day;
		nightEffect.SetActive(false);
	}

	public void DisableNightEffect()
	{
		nightEffect.SetActive(false);
	}
}
