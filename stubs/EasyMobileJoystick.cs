// Stand-in for the EasyMobileJoystick on-screen joystick control: position follows the
// host's drag input (UnityEngine.Host.drag) each frame and stays as it is while pause is true.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
	public bool pause;

	void Update()
	{
		if (!pause)
			position = Host.drag;
	}
}
