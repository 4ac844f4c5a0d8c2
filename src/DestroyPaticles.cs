/*
 * Destroys its own object one second after DestroyEffect is called.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}

	void DestroyEffect ()
	{

		Invoke ("desroy", 1);

	}

	void desroy ()
	{
		Destroy (gameObject);
	}
}
