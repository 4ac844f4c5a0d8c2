/*
 * Shows the level challenge offer and handles its buttons. Accepting cuts 20 seconds via
 * GameManager.AddTime and sets Constants.ChallengeState, while closing or rejecting clears it.
 * Every choice destroys the Tutorial object and returns to GAMEPLAY.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotorialListener : MonoBehaviour {

	public Text challengeText;

	void Start () {
		// Episode and level are one-based, hence the -1; a level allowed 90 seconds is offered as
		// a 70-second challenge, matching the AddTime(-20) on accept.
		string time = (Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] - 20f).ToString();
		challengeText.GetComponent<Text>().text = "Complete this levele in " + time + " seconds without any fault to earn bonus points.";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void OnClick()
	{
		if(name.Equals("CloseBtn"))
		{
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
		else if(name.Equals("AcceptBtn"))
		{
		
			SingeltonBase<GameManager>.Instance.AddTime(-20);
			Constants.ChallengeState = true;
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("RejectBtn"))
		{
			Debug.LogError("Challenge Rejected");
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
	}
}
