using UnityEngine;
using UnityEngine.UI;

public class TipLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The integer Range excludes its maximum, so the index runs from 0 to Length − 1. The tips
        // array must not be empty.
        int TipIndex = UnityEngine.Random.Range(0, Constants.tips.Length);

        lbl_Tip.text = Constants.tips[TipIndex];

	}

    public Text lbl_Tip;
	
	// Update is called once per frame
	void Update () {
	
	}
}
