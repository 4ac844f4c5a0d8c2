using UnityEngine;

/// <summary>
/// The tutorial's close button: resumes the game, removes the tutorial and shows the quest panel's callout.
/// </summary>
public class CancelTutorial : MonoBehaviour
{
	GameObject questPanel;

	public void setQuestPanel(GameObject panel)
	{
		questPanel = panel;
	}

	public void onBtnClick()
	{
		GameObject tutorial = GameObject.FindWithTag("Tutorial");
		tutorial.GetComponent<PauseResume>().resumeGame();
		Destroy(tutorial);
		questPanel.GetComponent<QuestPanelCalloutController>().showCallout();
	}
}
