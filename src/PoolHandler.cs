/*
 * Shows and runs a drinking panel at a water trigger. When the Player enters and more than
 * drinkInterval seconds have passed since the shared timeStamp, the pool opens the panel with a
 * full bar and claims enteredPool. While that pool is claimed, LateUpdate drains the bar as long
 * as the DrinkHandler reports drinking. Leaving the trigger hides the panel. enteredPool,
 * timeStamp and drinkInterval are static, so all pools share one cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoolHandler : MonoBehaviour {

	private DrinkHandler drinkHandler;
	private static GameObject enteredPool;
	public GameObject digBtn;
	private Image drinkProgressBar;
	private CanvasGroup drinkPanel;
	private static float timeStamp;
	private static float drinkInterval;
	private float drinkProgressRate;

	// Use this for initialization
	void Start () {

		drinkHandler = GameObject.FindWithTag ("Manager").GetComponent <DrinkHandler> ();

		drinkProgressBar = GameObject.FindWithTag ("DrinkProgressBar").GetComponent <Image> ();
		drinkPanel = GameObject.FindWithTag ("DrinkButtonPanel").GetComponent <CanvasGroup> ();

		timeStamp = Time.time;
		drinkPanel.alpha = 0;
		drinkPanel.interactable = false;
		drinkPanel.blocksRaycasts = false;
		drinkInterval = 10;
		drinkProgressRate = 0.0135f;

	
	}


	void LateUpdate(){
		// Only the pool the player last entered runs the shared bar.
		if (enteredPool != gameObject)
			return;
		if (drinkHandler.getDrinkStatus ()) {
			if (drinkProgressBar.fillAmount > 0) {
				// At 0.0135 per second, a full bar empties after about 74 seconds of drinking.
				drinkProgressBar.fillAmount -= Time.deltaTime * drinkProgressRate;
			} else if (drinkProgressBar.fillAmount <= 0) {
				drinkPanel.interactable = false;
				// This runs every frame while drinking stays on with an empty bar, so the
				// 10-second wait in OnTriggerEnter counts from the last such frame.
				timeStamp = Time.time;
			}

		} else {
			// The bar refills only if it is partly drained; an empty bar stays at 0 until the next
			// entry sets it to 1.
			if(drinkProgressBar.fillAmount < 1 && drinkProgressBar.fillAmount > 0){
				drinkProgressBar.fillAmount =1;
			}
		}

	}


	void OnTriggerEnter(Collider collisionInfo){
		if (collisionInfo.gameObject.CompareTag("Player")) {
			if(Time.time > timeStamp + drinkInterval ){
				enteredPool = this.gameObject;
				drinkPanel.alpha = 1;
	    		drinkPanel.interactable = true;
				drinkPanel.blocksRaycasts = true;
				drinkProgressBar.fillAmount = 1;
				Constants.isDiggingDone = true;
			}
		
		} 


	}
	
	void OnTriggerExit(Collider collisionInfo){

		if (collisionInfo.gameObject.CompareTag("Player")) {
			drinkPanel.alpha = 0;
			drinkPanel.interactable = false;
			drinkPanel.blocksRaycasts = false;
		}

	}
}
