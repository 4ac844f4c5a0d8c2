using UnityEngine;

/// <summary>
/// Points at the player's jaw object.
/// </summary>
public class jaw : MonoBehaviour
{
	public GameObject Jaw;
}
