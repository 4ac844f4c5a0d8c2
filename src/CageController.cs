using UnityEngine;

/// <summary>
/// A cage that breaks after a few of the player's blows.
/// </summary>
public class CageController : MonoBehaviour
{
	public int hitsToBreak = 3;

	int hits;

	public void getHit()
	{
		Variables.isAttackCage = false;
		hits++;
		if (hits >= hitsToBreak)
			Destroy(gameObject);
	}
}
