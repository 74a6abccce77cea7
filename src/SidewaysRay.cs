/*
 * Rolls the object around its forward axis from two downward rays. FixedUpdate casts from RaiLeft
 * and RaiRight to compute InputSteer, and Update turns it by that amount scaled by frame time.
 * Gizmos draw both rays in the editor.
 */
using UnityEngine;

public class SidewaysRay : MonoBehaviour {
	public Transform RaiLeft;
	public Transform RaiRight;
	public LayerMask raycastLayers;
	
	public float _SteerLeft;
	public bool _LeftTurn;
	public float _SteerRight;
	public bool _RightTurn;
	
	public bool showGizmos = true;
	public float RayDistance = 2;
	public float groundedCheckOffset = 0.7f;
	private Transform MyTransform;
	public float InputSteer;
	public float turnSpeed;
	
	// Use this for initialization
	void Start () {
		MyTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Rotation();
	}
	
	void FixedUpdate() {
		Raycasting();
	}

	void Raycasting(){
		RaycastHit hit;
		// Each ray starts groundedCheckOffset below its transform and travels RayDistance along
		// that transform's local down.
		if(Physics.Raycast(RaiLeft.position + RaiLeft.up * -groundedCheckOffset, RaiLeft.up * -1, out hit, RayDistance, raycastLayers)){
			// A closer hit steers harder: ground 0.5 away with RayDistance 2 gives Lerp(1, 0,
			// 0.25) = 0.75.
			_SteerLeft = Mathf.Lerp(1, 0, hit.distance / RayDistance);
			_LeftTurn = true;		
		} else { _SteerLeft = 0; _LeftTurn = false; }
		
		
		if(Physics.Raycast(RaiRight.position + RaiRight.up * -groundedCheckOffset, RaiRight.up * -1, out hit, RayDistance, raycastLayers)){
			// The right side is negative, so equal hits on both sides cancel to zero steer.
			_SteerRight = Mathf.Lerp(-1, 0, hit.distance / RayDistance);
			_RightTurn = true;
		} else {		
			_SteerRight = 0; _RightTurn = false;
		}
		
		
		// With one side hit, its value alone drives the roll; with neither, steering stops.
		if (_LeftTurn || _RightTurn) InputSteer = _SteerLeft+_SteerRight;
		else InputSteer = 0;		
		
	}
	
	void Rotation(){
		float angle = InputSteer * turnSpeed*Time.deltaTime;
		MyTransform.RotateAround(-MyTransform.forward, angle);
	}
	
	void OnDrawGizmos()
	{
		if(!showGizmos || RaiLeft == null || RaiRight == null) return;
		// Blue marks a ray that hit something, red one that did not.
		Gizmos.color = _LeftTurn ? Color.blue : Color.red;
		Gizmos.DrawLine(RaiLeft.position + RaiLeft.up * -groundedCheckOffset, RaiLeft.position + RaiLeft.up * -(groundedCheckOffset + RayDistance));
		Gizmos.color = _RightTurn ? Color.blue : Color.red;
		Gizmos.DrawLine(RaiRight.position + RaiRight.up * -groundedCheckOffset, RaiRight.position + RaiRight.up * -(groundedCheckOffset + RayDistance));
	}
}
