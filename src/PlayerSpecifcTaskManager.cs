/*
 * Adjusts player-specific task behaviour for the object tagged Player. For a player whose name
 * contains "Bear", Start replaces position with the Jaw object from its jaw component. For a
 * player whose name contains "PlayerSabertooth", the button handler starts that player's special
 * animation and sets its jump flag.
 */
using UnityEngine;

public class PlayerSpecifcTaskManager : MonoBehaviour {

    public GameObject fish;

	// Use this for initialization
    public GameObject position;
    GameObject player;
	void Start () 
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if( player.name.Contains("Bear"))
        {
            position = player.GetComponent<jaw>().Jaw;
        }

        

	
	}
	
	// Update is called once per frame
	void Update () {



	
	}

    public void onBtnClick()
    {
        if (player.name.Contains("PlayerSabertooth"))
        {
            player.GetComponent<PlayerController>().playerSpecificAnimation();
            player.GetComponent<PlayerController>().IsJump = true;
        }
        
    }

}
