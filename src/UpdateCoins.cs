/*
 * Component with empty Start and Update, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoins : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	}	
}
