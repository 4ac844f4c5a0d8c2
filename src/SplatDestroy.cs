using UnityEngine;

public class SplatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        // Blood splats go after 0.6 s, all other splats after 1 s.
        if (gameObject.name.Contains("BloodSplat"))
        {
            Destroy(gameObject, 0.6f);
        }
        else
        {
            Destroy(gameObject, 1);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
