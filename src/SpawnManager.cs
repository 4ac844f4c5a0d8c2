/*
 * savePowerUpTransform passes a picked-up power-up's ID, position and rotation to a coroutine.
 * After respawnDelay seconds of game time, that coroutine instantiates powerUps[id] at the saved
 * place and switches on its AttackBuffItemController, if it has one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Brings a picked-up power-up back at its place after a delay.
/// </summary>
public class SpawnManager : MonoBehaviour
{
	public GameObject[] powerUps;
	public float respawnDelay = 30f;

	public void savePowerUpTransform(PowerUpBO powerUp)
	{
		StartCoroutine(respawn(powerUp.powerUpID, powerUp.powerUpPosition, powerUp.powerUpRotation));
	}

	IEnumerator respawn(int id, Vector3 position, Quaternion rotation)
	{
		float respawnTime = Time.time + respawnDelay;
		while (Time.time < respawnTime)
			yield return 0;
		GameObject powerUp = (GameObject)Instantiate(powerUps[id], position, rotation);
		AttackBuffItemController item = powerUp.GetComponent<AttackBuffItemController>();
		if (item != null)
			item.setSwitch(true);
	}
}
