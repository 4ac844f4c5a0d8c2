/*
 * Runs a sleeping-place trigger zone and the sleep button panel. Entering or leaving the zone with
 * the Player sets or clears CanSleep on the Manager's SleepManager. hidePanel hides the panel and
 * shows it again 10 seconds later, so each successful sleep is followed by a cooldown.
 */
using UnityEngine;

public class SleepController : MonoBehaviour
{
    CanvasGroup sleepButtonPanel;
    public static float timeStamp;
    static float sleepInterval;
    float sleepProgressRate;


    // Use this for initialization
    void Start()
    {

        sleepButtonPanel = GameObject.FindWithTag("SleepButtonPanel").GetComponent<CanvasGroup>();
    }

    public void hidePanel()
    {
        sleepButtonPanel.alpha = 0f;
        sleepButtonPanel.interactable = false;
        sleepButtonPanel.blocksRaycasts = false;
        // Re-showing is scheduled on this component, so the panel comes back after 10 s even if
        // the player has left the zone.
        Invoke("showPanel", 10f);
    }

    void LateUpdate()
    {

    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        // The Manager object and its SleepManager are looked up by tag each time the player
        // enters.
        if (collisionInfo.gameObject.CompareTag("Player"))
            GameObject.FindGameObjectWithTag("Manager").GetComponent<SleepManager>().CanSleep = true;
    }

    void showPanel()
    {
        sleepButtonPanel.alpha = 1f;
        sleepButtonPanel.interactable = true;
        sleepButtonPanel.blocksRaycasts = true;
    }

    void OnTriggerExit(Collider collisionInfo)
    {
         // The player leaving the zone clears CanSleep, and the button then shows the hint instead.
         if (collisionInfo.gameObject.CompareTag("Player"))
             GameObject.FindGameObjectWithTag("Manager").GetComponent<SleepManager>().CanSleep = false;
    }
}
