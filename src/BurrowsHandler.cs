/*
 * Runs the dig interaction for each burrow. When the Player enters a burrow's trigger after the
 * cooldown, the dig panel is shown and that burrow claims a shared progress bar. While DigHandler
 * reports digging, the claimed burrow drains the bar. A bear player eats a fish once the bar falls
 * to 0.6. When the bar empties, the panel hides, digging stops on the player and a congratulations
 * menu appears. The claimed burrow, timestamp and cooldown are static, so all burrows share them.
 */
using UnityEngine;

public class BurrowsHandler : MonoBehaviour
{

	DigHandler digHandler;
	/// <summary>
	/// Static so that every burrow agrees on which one owns the bar; set in OnTriggerEnter.
	/// </summary>
	static GameObject diggedBurrow;
    public GameObject digBtn;
	UnityEngine.UI.Image digProgressBar;
	CanvasGroup digPanel;
	CanvasGroup FishEatPanel;
	/// <summary>
	/// Each burrow's Start and each finished dig reset this, so no burrow can be claimed for
	/// digInterval seconds afterwards.
	/// </summary>
	static float timeStamp;
	static float digInterval;
	float digProgressRate;
	bool isCongratulateMenu;
	bool eatFish;
	GameObject player;
	GameObject jaw;
    // Use this for initialization
    void Start ()
	{
        digHandler = GameObject.FindWithTag ("Manager").GetComponent<DigHandler> ();
		digProgressBar = GameObject.FindWithTag ("DigProgressBar").GetComponent<UnityEngine.UI.Image> ();
		digPanel = GameObject.FindWithTag ("DigButtonPanel").GetComponent<CanvasGroup> ();
		timeStamp = Time.time;
		digPanel.alpha = 0;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
		digInterval = 10f;

		FishEatPanel = GameObject.FindWithTag ("PlayerSpecificButtonPanel").GetComponent<CanvasGroup> ();
		FishEatPanel.alpha = 0;
		FishEatPanel.interactable = false;
		FishEatPanel.blocksRaycasts = false;

		player = GameObject.FindGameObjectWithTag("Player");

		// jaw is only looked up for players whose name contains PlayerBear.
		if (player.name.Contains ("PlayerBear")) {
			jaw = player.GetComponent<jaw>().Jaw;
		}

        digProgressRate = 0.335f;
		isCongratulateMenu = false;
		eatFish = true;
		
    }

	void LateUpdate ()
	{
		// Only the burrow the player last entered runs the shared bar.
		if (diggedBurrow != gameObject)
			return;
		if (digHandler.getDigStatus ()) {
			if (digProgressBar.fillAmount > 0) {

				// At 0.335 per second a full bar empties in about 3 seconds, and reaches 0.6 after
				// about 1.2 seconds.
				digProgressBar.fillAmount -= Time.deltaTime * digProgressRate;
				if (digProgressBar.fillAmount <= 0.6f && eatFish && player.name.Contains ("Bear")) {
					// Cleared so the fish is spawned once per visit, not every frame; leaving the
					// trigger re-arms it.
					eatFish = false;
					Debug.LogError ("bear fish....");

					GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerEat ();

					GameObject fish = (GameObject)Instantiate (Resources.Load ("fish1"), jaw.transform.position, Quaternion.Euler (0, 0, 90));
					fish.transform.parent = jaw.transform;
					fish.transform.localPosition = Vector3.zero;
					GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerEat ();
					Destroy (fish, 4);					

					GameObject.Find ("Manager").GetComponent<EventHandler> ().healthCheck ();
				}
			} else if (digProgressBar.fillAmount <= 0) {
				
				digPanel.interactable = false;
				digPanel.blocksRaycasts = false;
				digPanel.alpha = 0;

				timeStamp = Time.time;
				
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);

				// The menu is destroyed after 5 seconds and the flag clears after 8, so the empty
				// bar does not spawn a menu every frame.
				if (!isCongratulateMenu) {
					
					GameObject congratulateMenuInstance = (GameObject)Instantiate (Resources.Load ("uGUIMenus/CongratulationsMenu"));
					Destroy (congratulateMenuInstance, 5);
					Invoke ("setIsCngratulateMenu", 8);
                    isCongratulateMenu = true;
                }
                
			}			
			
			
		} else if (digProgressBar.fillAmount < 1 && digProgressBar.fillAmount > 0) {
			
			// If digging stops partway, the bar snaps back to full so the next dig starts from the
			// top; an empty bar is left empty.
			digProgressBar.fillAmount = 1;
			
		}
	}

	void OnTriggerEnter (Collider collisionInfo)
	{

		// Entering before the cooldown ends neither shows the panel nor claims the burrow.
		if (collisionInfo.gameObject.CompareTag ("Player") && Time.time > timeStamp + digInterval) {

			diggedBurrow = gameObject;

			digPanel.alpha = 1;
			digPanel.interactable = true;
			digPanel.blocksRaycasts = true;
			digProgressBar.fillAmount = 1;

			Constants.isDiggingDone = true;


		}
	}

	void OnTriggerExit (Collider collisionInfo)
	{
		if (collisionInfo.gameObject.CompareTag ("Player")) {
			// Leaving hides the panel but keeps the burrow claimed, so its bar still drains if
			// digging continues.
			digPanel.alpha = 0;
			digPanel.interactable = false;
			digPanel.blocksRaycasts = false;

			eatFish = true;
		}

	}

	void setIsCngratulateMenu ()
	{
        isCongratulateMenu = false;
	}


}
