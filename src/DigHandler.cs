/*
 * Keeps the player's digging state in a static flag that burrows read. Pressing starts the dig
 * animation, switches the sound state and spawns a splash above each water plane. Releasing clears
 * the flag and removes the splashes.
 */
using UnityEngine;

public class DigHandler : MonoBehaviour
{
	private static bool isPlayerDig;
	GameObject watereffect;
	GameObject[] pool;
	GameObject[] water_splash_effects;
	

	// Use this for initialization
	void Awake ()
	{
		isPlayerDig = false;

        watereffect = (GameObject)Resources.Load("Effects/WaterSurfaceSplash");
		pool = GameObject.FindGameObjectsWithTag("WaterPlaneMesh");
		// One slot per water plane, so index i matches in both arrays.
		water_splash_effects = new GameObject[pool.Length];
	}

	public void OnDigDown ()
	{
		isPlayerDig = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDig ();
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.DIGSOUND);
		
		for(int i=0; i< pool.Length;i++){
            // Each splash sits 0.2 units above its plane.
            Vector3 position = new Vector3(pool[i].transform.position.x, pool[i].transform.position.y + 0.2f, pool[i].transform.position.z);
            water_splash_effects[i] = Instantiate(watereffect, position, watereffect.transform.rotation) as GameObject;
		}		
	}
		
	public void OnDigUp ()
	{
		// Release acts only after a press; setDigStatus changes just the flag.
		if (isPlayerDig) {
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);			
			isPlayerDig = false;
			for(int i=0; i< pool.Length;i++){				
				Destroy(water_splash_effects[i]);
			}
		}
	}

	public bool getDigStatus ()
	{
		return isPlayerDig;
	}

	public void setDigStatus (bool digStatus)
	{
		isPlayerDig = digStatus;
	}
}
