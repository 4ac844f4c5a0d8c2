using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the drink panel while the player stands in this pool's trigger and drains the shared
/// progress bar while drinking.
/// </summary>
public class PoolHandler : MonoBehaviour {

	private DrinkHandler digHandler;
	private static GameObject diggedBurrow;
	public GameObject digBtn;
	private Image digProgressBar;
	private CanvasGroup digPanel;
	/// <summary>
	/// Static, so the cooldown started by any pool blocks every pool until it expires.
	/// </summary>
	private static float timeStamp;
	private static float digInterval;
	private float digProgressRate;

	// Use this for initialization
	void Start () {

		digHandler = GameObject.FindWithTag ("Manager").GetComponent <DrinkHandler> ();

		digProgressBar = GameObject.FindWithTag ("DrinkProgressBar").GetComponent <Image> ();
		digPanel = GameObject.FindWithTag ("DrinkButtonPanel").GetComponent <CanvasGroup> ();

		timeStamp = Time.time;
		digPanel.alpha = 0;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
		digInterval = 10;
		// At 0.0135 per second a full bar takes about 74 seconds to drain to zero.
		digProgressRate = 0.0135f;

	
	}


	void LateUpdate(){
		// Only the pool the player last entered runs the shared bar.
		if (diggedBurrow != gameObject)
			return;
		if (digHandler.getDigStatus ()) {
			if (digProgressBar.fillAmount > 0) {
				digProgressBar.fillAmount -= Time.deltaTime * digProgressRate;
			} else if (digProgressBar.fillAmount <= 0) {
				digPanel.interactable = false;
				// Restarting the stamp each frame while the bar is empty means the 10 second
				// cooldown counts from when drinking stops, not when the bar first hit zero.
				timeStamp = Time.time;
			}

		} else {
			// A bar left partly drained by an interrupted drink is refilled, but an empty bar
			// stays empty.
			if(digProgressBar.fillAmount < 1 && digProgressBar.fillAmount > 0){
				digProgressBar.fillAmount =1;
			}
		}

	}


	void OnTriggerEnter(Collider collisionInfo){
		if (collisionInfo.gameObject.CompareTag("Player")) {
			// Entering before the cooldown ends does nothing, so the panel stays hidden.
			if(Time.time > timeStamp + digInterval ){
				diggedBurrow = this.gameObject;
				digPanel.alpha = 1;
	    		digPanel.interactable = true;
				digPanel.blocksRaycasts = true;
				digProgressBar.fillAmount = 1;
				Constants.isDiggingDone = true;
			}
		
		} 


	}
	
	void OnTriggerExit(Collider collisionInfo){

		if (collisionInfo.gameObject.CompareTag("Player")) {
			digPanel.alpha = 0;
			digPanel.interactable = false;
			digPanel.blocksRaycasts = false;
		}

	}
}
