/*
 * Calls hidePanel when the object starts and whenever any collider leaves its trigger, whatever
 * its tag.
 */
using UnityEngine;



public class FeedButtonTrigger : MonoBehaviour
{
	private CanvasGroup feedButtonPanel;	
	void Start ()
	{
		hidePanel ();
	}
		
	void Update ()
	{
		
	}

	public void hidePanel ()
	{

	}

	void OnTriggerEnter (Collider other)
	{	
		
		if (other.tag.Equals ("Player")) {
		}			
	}

	void OnTriggerExit (Collider collisionInfo)
	{		
		hidePanel ();
	}
}
