/*
 * Runs a trigger volume that shows the player-specific button panel only when the JumpTrigger
 * object is entered by a player whose name contains "Sabertooth". Start hides the panel. Any
 * Player-tagged collider that leaves a trigger hides it again.
 */
using UnityEngine;

public class PlayerSpecificController : MonoBehaviour {

    CanvasGroup playerSpecificButtonPanel;
    // Use this for initialization
    void Start()
    {
        playerSpecificButtonPanel = GameObject.FindWithTag("PlayerSpecificButtonPanel").GetComponent<CanvasGroup>();
        hidePanel();
    }

    public void hidePanel()
    {
        playerSpecificButtonPanel.alpha = 0f;
        playerSpecificButtonPanel.interactable = false;
        playerSpecificButtonPanel.blocksRaycasts = false;
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
        {
            // Only the trigger object named exactly JumpTrigger can show the panel. Other objects
            // that carry this component can only hide it.
            if (gameObject.name == "JumpTrigger")
            {
                if (collisionInfo.gameObject.name.Contains("Sabertooth"))
                {
                    playerSpecificButtonPanel.alpha = 1f;
                    playerSpecificButtonPanel.interactable = true;
                    playerSpecificButtonPanel.blocksRaycasts = true;
                }
            }
           
        }
    }

    void OnTriggerExit(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Player"))
            hidePanel();
    }



}
