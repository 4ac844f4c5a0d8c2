/*
 * Rating popup. Tapping a star button fills that many stars, then half a second later it logs an
 * analytics event, opens the store page, marks the game as rated and destroys the popup.
 */
using UnityEngine;
using System;

public class RateUsContoller : MonoBehaviour {

	private GameObject filledStarsPanel;
	private GameObject emptyStarsPanel;
	// Use this for initialization
	void Start () {

		filledStarsPanel = GameObject.Find("FilledStars");
		emptyStarsPanel = GameObject.Find("EmptyStars");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BtnOnClick()
	{
		// The star count comes from the last character of the button's name. For example, a name
		// ending in "4" gives 4, so Image1 to Image4 are turned on under FilledStars and off under
		// EmptyStars.
		int countOfStarsToFill = (int)Char.GetNumericValue(name[name.Length - 1]);

		for (int i = 1; i <= countOfStarsToFill; i++) {
						string uiObject = "Image" + i.ToString();
						filledStarsPanel.transform.FindChild (uiObject).gameObject.SetActive (true);
				}

		for (int i = 1; i <= countOfStarsToFill; i++) {
						string uiObject = "Image" + i.ToString();
						emptyStarsPanel.transform.FindChild (uiObject).gameObject.SetActive (false);
				}

		// The 0.5 s delay lets the filled stars show before the store opens and the popup is
		// destroyed.
		Invoke("RateUs",0.5f);

        Constants.neverrateus = true;
    }

    void RateUs()
    {
        SingeltonBase <GAManager>.Instance.LogDesignEvent("RateUS::Rate");

        // The store link depends on the isAmazonBuild flag.
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.brilaro.beasts.iceage");
        }
        else
        {
            Application.OpenURL("market://details?id=com.brilaro.beasts.iceage");
        }
        UserPrefs.isRatesUS = true;
        Destroy(GameObject.FindWithTag("RateUs"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
    }

    void sendRateUsCall()
    {
        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.brilaro.beasts.iceage");
    }

}
