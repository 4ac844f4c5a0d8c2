/*
 * Holds a power-up's ID, position and rotation as public fields.
 */
using UnityEngine;

public class PowerUpBO : MonoBehaviour
{

	public int powerUpID;
	public Vector3 powerUpPosition;
	public Quaternion powerUpRotation;

}
