using UnityEngine;

public class SetupWorld : MonoBehaviour {
	public Camera camera;
	
	public float TreeDistance=500;
	public float MediumDetailsDistance = 5;
	// Use this for initialization
	void Start () {
		// There is one entry per layer (32). A zero entry leaves that layer at the camera's far
		// clip plane.
		float[] distances = new float[32];
		
		// Layer 8 is culled beyond TreeDistance and layer 9 beyond MediumDetailsDistance.
		distances[8] = TreeDistance;
		distances[9] = MediumDetailsDistance;
		
		camera.layerCullDistances = distances;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
