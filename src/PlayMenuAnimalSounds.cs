/*
 * Menu callbacks that each play a fixed prey sound, but only when the saved UserPrefs.playerID
 * matches that method's own value: 0, 1, 2 or 3. For any other value, the call is silent.
 */
using UnityEngine;

public class PlayMenuAnimalSounds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void playHowlSound()
	{
		if (UserPrefs.playerID == 0) {
			SingeltonBase<SoundManager>.Instance.PlayPreySound (4);
				}
	}

	public void playBearSound()
	{
		if (UserPrefs.playerID == 1) {
						SingeltonBase<SoundManager>.Instance.PlayPreySound (1);
				}
	}

	public void playSabertoothSound()
	{
		if (UserPrefs.playerID == 2) {
			SingeltonBase<SoundManager>.Instance.PlayPreySound (21);
				}
	}

	public void playMammothSound()
	{
		if (UserPrefs.playerID == 3) {
			SingeltonBase<SoundManager>.Instance.PlayPreySound (25);
				}
	}
}
