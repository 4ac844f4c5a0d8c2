using UnityEngine;

public class Resume : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void resumeGame()
	{
        // A timeScale of 1 restores normal speed for scaled time, physics and Invoke delays.
        Time.timeScale = 1.0f;
	
	}
}
