/*
 * Shows the quest-panel callout by switching on its child Camera 3 seconds after the call. At
 * experience level 0 it is not shown here; instead this object is handed to the tutorial's
 * CancelTutorial.
 */
using UnityEngine;

public class QuestPanelCalloutController : MonoBehaviour
{
    bool isInvoked;

    // Use this for initialization
    void Start()
    {
        if (ExperienceManager.currentQuest > 0)
        {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs on an
            // object that is about to be removed.
            Destroy(gameObject);
        }
        if (ExperienceManager.currentExpLevel == 0)
        {
            GameObject.FindWithTag("Tutorial").GetComponentInChildren<CancelTutorial>().setQuestPanel(gameObject);
        }
        else
        {
            showCallout();
        }
    }

    public void showCallout()
    {
        Invoke("show", 3f);
    }

    void show()
    {
        isInvoked = true;
        gameObject.transform.FindChild("Camera").gameObject.SetActive(true);
    }
}
