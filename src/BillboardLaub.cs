/*
 * Each frame, while the object is in front of the main camera, turns it to face the camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour {
private Transform mainCamTransform;
private Transform cachedTransform;
	void Start () {

	mainCamTransform = Camera.main.transform;
	cachedTransform = transform;
	}
	
	void Update () {


	
	Vector3 relativePosition = mainCamTransform.InverseTransformPoint(cachedTransform.position);
		if (relativePosition.z >= 0) 
			{
			
			    Vector3 delta = mainCamTransform.position - cachedTransform.position;
   		     	// Keeping only the vertical difference puts the look target at the object's own
   		     	// height, so it turns without tilting.
   		     	delta.x = delta.z = 0;
        		cachedTransform.LookAt(mainCamTransform.position - delta);
			}
	}
}
