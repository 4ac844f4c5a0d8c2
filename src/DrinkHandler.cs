/*
 * Pressing flags the player as drinking, starts the drink animation and switches to the splash
 * sound; releasing clears both the static flag and the player's drinking status.
 */
using UnityEngine;

public class DrinkHandler : MonoBehaviour
{
	/// <summary>
	/// Static, so every DrinkHandler instance shares one drinking state.
	/// </summary>
	private static bool isPlayerDrink;


	// Use this for initialization
	void Awake ()
	{
		isPlayerDrink = false;
	}

	public void OnDrinkDown ()
	{
		isPlayerDrink = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDrink ();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
	}
		
	public void OnDrinkUp ()
	{
		// Release acts only after a press or setDrinkStatus(true).
		if (isPlayerDrink) {
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDrinkStatus (false);			
			isPlayerDrink = false;
		}
	}

	public bool getDrinkStatus ()
	{
		return isPlayerDrink;
	}

	public void setDrinkStatus (bool drinkStatus)
	{
		isPlayerDrink = drinkStatus;
	}
}
