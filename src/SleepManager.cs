/*
 * Handles the sleep button using the CanSleep flag set by the sleeping-place trigger. With the
 * flag set, a click plays the player's sleep animation and asks the SleepingPlace's
 * SleepController to hide the panel for its cooldown. Otherwise the click shows the sleep hint
 * text for 3 seconds and hides both mate texts.
 */
using UnityEngine;

public class SleepManager : MonoBehaviour {

    // Use this for initialization
    GameObject player;
    CanvasGroup sleepButtonPanel;
    MateManager mate_manager;
    bool canSleep;
    public GameObject sleepText;

    public bool CanSleep
    {
        get { return canSleep; }
        set { canSleep = value; }
    }

	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        sleepButtonPanel = GameObject.FindWithTag("SleepButtonPanel").GetComponent<CanvasGroup>();
        sleepText.SetActive(false);
        mate_manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<MateManager>();
	}

    public void onSleepBtnClick()
    {	
        // canSleep is written only through CanSleep, which SleepController sets from its trigger
        // callbacks.
        if (canSleep)
        {
            player.GetComponent<PlayerController>().sleepAnimation();
            GameObject.FindGameObjectWithTag("SleepingPlace").GetComponent<SleepController>().hidePanel();
        }
        else
        {
            // While the hint is showing, further clicks are ignored, so only one 3-second hide is
            // pending at a time.
            if (!sleepText.activeSelf)
            {
                mate_manager.mateExperienceText.SetActive(false);
                mate_manager.mateFindText.SetActive(false);
                sleepText.SetActive(true);
                Invoke("setSleepTextFalse", 3);
            }
        }
    }

    void setSleepTextFalse()
    {
        sleepText.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        
  
	
	}
}
