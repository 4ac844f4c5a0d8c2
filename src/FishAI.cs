/*
 * Moves the object back and forth along its local forward axis in a repeating ten-second cycle.
 */
using UnityEngine;

public class FishAI : MonoBehaviour {

	float t;
	
	// Use this for initialization
	void Start () {
		t = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        // Five seconds forward at 10 units per second, then five back, so each cycle ends near its
        // start.
        if (Time.time - t <= 5)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 10);

        }
        else if(Time.time -t>=5 && (Time.time - t)<=10)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * -10);
        }
        else
        {
            if (Time.time - t > 10)
            t =Time.time ;
        }
        

	}
}
