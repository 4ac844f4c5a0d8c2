using UnityEngine;
using System.Collections;

public class PauseResume : MonoBehaviour {

	public GameObject stinkbombbtn;
	public GameObject runbtn;
	public GameObject attackbtn;
	public GameObject pausebtn;
	public GameObject Joystick;
	private EasyMobileJoystick joyStick;

	// Use this for initialization
	void Start () {
		joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();   
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Freezes scaled time and disables the run, attack and pause buttons, then shows an ad and
	/// schedules another 3 s of real time later, unless the game resumes first.
	/// </summary>
	public void pauseGame()
    {
       
		Time.timeScale = 0;
        
        runbtn.GetComponent<CanvasGroup>().interactable = false;
        runbtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

        attackbtn.GetComponent<CanvasGroup>().interactable = false;
        attackbtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

        pausebtn.GetComponent<CanvasGroup>().interactable = false;
        pausebtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

		// The joystick and radar get their own pause calls in addition to the time scale.
		joyStick.pause = true;
        GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        StartCoroutine(requestAd());
    }

	/// <summary>
	/// Mirrors pauseGame for time scale, buttons, joystick and radar, but shows no ad.
	/// </summary>
	public void resumeGame()
    {
       
		Time.timeScale = 1;
        
        runbtn.GetComponent<CanvasGroup>().interactable = true;
        runbtn.GetComponent<CanvasGroup>().blocksRaycasts = true;

        attackbtn.GetComponent<CanvasGroup>().interactable = true;
        attackbtn.GetComponent<CanvasGroup>().blocksRaycasts = true;

        pausebtn.GetComponent<CanvasGroup>().interactable = true;
        pausebtn.GetComponent<CanvasGroup>().blocksRaycasts = true;

		joyStick.pause = false;
        GameObject.FindWithTag("radar").GetComponent<RadarNew>().resume();
        StopAllCoroutines();
    }

    private IEnumerator requestAd()
    {
        yield return new WaitForSecondsRealtime(3);
        SingeltonBase<AdsManager>.Instance.DisplayAd();
    }

}
