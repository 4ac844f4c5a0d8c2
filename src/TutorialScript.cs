/*
 * Awake stores the shared instance. NextTut shows the step at UserPrefs.tutorialLevel and hides
 * the others, unless that entry is past the end of steps or is empty.
 */
using UnityEngine;

/// <summary>
/// Shows the tutorial step for UserPrefs.tutorialLevel.
/// </summary>
public class TutorialScript : MonoBehaviour
{
	public static TutorialScript instance;

	public GameObject[] steps;

	void Awake()
	{
		instance = this;
	}

	public void NextTut()
	{
		int step = UserPrefs.tutorialLevel;
		if (step < steps.Length && steps[step] != null)
		{
			for (int i = 0; i < steps.Length; i++)
				steps[i].SetActive(i == step);
		}
	}
}
