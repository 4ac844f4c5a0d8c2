/*
 * Handles the quest detail button: hides the description panel, may open a pending unlock menu,
 * and on every second click during a quest shows an ad, then another three seconds later.
 */
using UnityEngine;

public class DestroyQuestDetailPanel : MonoBehaviour
{
    private Animator anim;
	private int adCount;

    // Use this for initialization
    void Start ()
	{
        anim = this.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
	{
    }

    public void onBtnClick ()
	{
		adCount++;
		// Clicks are counted per instance, so clicks 2, 4, 6 qualify when currentQuest is nonzero.
		if(ExperienceManager.currentQuest!=0 && adCount%2 == 0 )
		{
		
			Debug.LogError("Here");
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();
			Invoke ("LoadNextAd",3);
		}



		GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ().HideDescriptionPanel ();
        if (GetComponent<InstantiatePendingMenu>().Unlock_menu)
        {
            GetComponent<InstantiatePendingMenu>().instantiateUnlockMenu();
        }
    }
		private void LoadNextAd ()
		{
			SingeltonBase<AdsManager>.Instance.DisplayAd ();
		}
}
