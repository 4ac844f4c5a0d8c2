using UnityEngine;

/// <summary>
/// A carcass the player can eat.
/// </summary>
public class CarrionController : MonoBehaviour
{
	public void bodyBeingEaten()
	{
		GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthCheck();
		Destroy(gameObject);
	}
}
