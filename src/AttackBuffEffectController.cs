/*
 * Attaches a spinning bubble to the Player-tagged object and holds the shared
 * Variables.isAttackBuff flag true while a countdown runs, then clears the flag and destroys
 * itself.
 */
using UnityEngine;

//controller class for the bubble effect
public class AttackBuffEffectController : MonoBehaviour
{
	GameObject player;
	Transform effectTransform;
	int rotationFactor;
	int totalAttackBuffTimer;
	float currentAttackBuffTimer;
	float attackBuffDecrementRate;
	
	void Awake ()
	{
		//referencing stuffs.
		effectTransform = transform;
		
		//effect and duration stuffs.
		rotationFactor = 15;
		totalAttackBuffTimer = 10;
		// The countdown starts full: 10 units drained at 0.3 per second lasts about 33.3 seconds.
		currentAttackBuffTimer = totalAttackBuffTimer;
		attackBuffDecrementRate = 0.3f;
		
		Variables.isAttackBuff = true;
	}
	
	void Start ()
	{
		//attaching effect to player.
		player = GameObject.FindWithTag ("Player");
		effectTransform.parent = player.transform;
		effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
	}
	
	void LateUpdate ()
	{
		// If the flag is cleared elsewhere, spinning and countdown both halt and this code never
		// destroys the effect.
		if (Variables.isAttackBuff) {
			
			//rotating the bubble.
			effectTransform.Rotate (rotationFactor * 2 * Time.deltaTime, rotationFactor * 4 * Time.deltaTime, 0);
		
			if (currentAttackBuffTimer > 0) {
				currentAttackBuffTimer -= Time.deltaTime * attackBuffDecrementRate;
			} else {
				endAttackBuff ();
			}
		}
	}
	
	public void resetAttackBuffTimer ()
	{
		// Refills the countdown so the buff runs a full duration from now.
		currentAttackBuffTimer = totalAttackBuffTimer;
	}
	
	void endAttackBuff ()
	{
		Variables.isAttackBuff = false;
	
		Destroy (gameObject);
	}
	
}
