using UnityEngine;

public class OcclusionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// There is one entry per layer. A zero keeps the camera far plane, so only layers 8 to 12
		// cull nearer.
		float[] distances = new float[32];
		//Arrow frustum
		distances [8] = 100;
		//EnemyGreen frustum
		distances [9] = 350;
		//STinkbomb frustum
		distances [10] = 40;
		//Water frustum
		distances [11] = 200;
		//Plane frustum
		distances [12] = 100;

		Camera.main.layerCullDistances = distances;
	}
}
