// Stand-in for the iTween tween asset, MoveTo only: moves the object linearly to
// args["position"] over args["time"] seconds, facing args["looktarget"] when given. The tween
// is an iTween component on the object; a second MoveTo reuses it, and it removes itself
// when the object arrives.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;
	bool hasLook;
	Vector3 look;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.duration = System.Convert.ToSingle(args["time"]);
		tween.elapsed = 0f;
		tween.hasLook = args["looktarget"] is Vector3;
		if (tween.hasLook)
			tween.look = (Vector3)args["looktarget"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? System.Math.Min(elapsed / duration, 1f) : 1f;
		transform.position = Vector3.Lerp(from, to, t);
		if (hasLook)
		{
			Vector3 direction = look - transform.position;
			if (direction.x != 0f || direction.y != 0f || direction.z != 0f)
				transform.rotation = Quaternion.LookRotation(direction);
		}
		if (t >= 1f)
			Destroy(this);
	}
}
