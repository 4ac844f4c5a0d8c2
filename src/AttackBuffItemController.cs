using UnityEngine;

public class AttackBuffItemController : MonoBehaviour
{
	Transform effectTransform;
	
	float upperHeightLimit;
	float lowerHeightLimit;
	float translateFactor;
	/// <summary>
	/// Movement runs along local X while the limits test world Y, so the object's rotation must map
	/// local X onto vertical.
	/// </summary>
	bool translateDirection;
	bool turnOn;
	
	void Awake ()
	{
		//referencing stuffs
		effectTransform = transform;
		
		//default values for transforms
		upperHeightLimit = 1;
		lowerHeightLimit = 0.4f;
		// At 0.2 units per second, one 0.6-unit sweep takes about three seconds.
		translateFactor = 0.2f;
		translateDirection = false;
		
		// The icon stays still until setSwitch(true) is called.
		turnOn = false;
	}

	void LateUpdate ()
	{
		if (turnOn) {
			
			//checking direction of translation.
			if (translateDirection) {
				
				//if the item icon is not at the lower limit then it can translate in the positive direction.
				if (effectTransform.position.y > lowerHeightLimit) {
					effectTransform.Translate (new Vector3 (Time.deltaTime * translateFactor, 0, 0));
				} else {
					
					//else reverse the direction.
					translateDirection = false;
				}
			} else {
				//if the item icon is not at the upper limit then it can translate in the negative direction.
				if (effectTransform.position.y < upperHeightLimit) {
					effectTransform.Translate (new Vector3 (Time.deltaTime * -translateFactor, 0, 0));
				} else {
					
					//else reverse the direction.
					translateDirection = true;
				}
			}
		}
	}
	
	public void setSwitch (bool mode)
	{
		turnOn = mode;
	}

}
