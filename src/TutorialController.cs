/*
 * Runs the tutorial only at experience level 0 and otherwise destroys its own object. For the
 * tutorial it switches off the night effect if the day phase is Night, pauses the radar, and
 * pauses the game 0.5 s later through the PauseResume component on this object.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        if (ExperienceManager.currentExpLevel != 0)
        {
            Destroy(gameObject);

        }
        else
        {
            if (GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.DayPhase.Night)
            {
                GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().DisableNightEffect();
            }

            GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
            // The game is paused 0.5 s later instead of at once; this Invoke needs PauseResume on
            // this same object, which pauseGame looks up with GetComponent.
            Invoke("pauseGame", 0.5f);
        }

	
	}

    void pauseGame()
    {
        GetComponent<PauseResume>().pauseGame();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
