/*
 * Third-person follow camera for the object tagged Player. Each LateUpdate it eases its yaw toward
 * the target's yaw and its pitch toward the target's pitch plus Angle. It then sits behind a pivot
 * haight above the target, pulled closer when something in lineOfSightMask blocks the view.
 */
using UnityEngine;

public class MotorCamera : MonoBehaviour
{
    private Transform target;

    private float yVelocity;
    private float xVelocity;
    private Transform CamTransform;

    public float smooth = 0.3f;
    public float distance = 5.0f;
    public float haight = 5;
    public float Angle = 20.0f;

    public LayerMask lineOfSightMask = -1;
 
    void Start()
    {
        GameObject o = GameObject.FindGameObjectWithTag("Player");
        target = o.transform;
        CamTransform = transform;
    }

    void LateUpdate()
    {
        // SmoothDampAngle wraps at 360, so turning from 350 to 10 degrees moves 20 degrees, not
        // 340.
        float yAngle = Mathf.SmoothDampAngle(CamTransform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
        float xAngle = Mathf.SmoothDampAngle(CamTransform.eulerAngles.x, target.eulerAngles.x+Angle, ref xVelocity, smooth);

        Vector3 position = target.position;
        position += Quaternion.Euler(xAngle, yAngle, 0) * new Vector3(0, 0, -distance);
    
        CamTransform.eulerAngles = new Vector3(xAngle, yAngle, 0);
 
        Vector3 desiredDirection = CamTransform.rotation * -Vector3.forward; // desired direction
        // The ray starts at the raised pivot, matching the point the camera is finally offset
        // from.
        float distanceToUse = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), desiredDirection);
        CamTransform.position = target.position + new Vector3(0,haight,0) + desiredDirection * distanceToUse;
    }
 
    private float AdjustLineOfSight(Vector3 target, Vector3 direction)
    
    {
        RaycastHit hit;

        // A hit at 2.5 with distance 5 places the camera 2.5 from the pivot, in front of the
        // obstacle.
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))      
            return hit.distance;      
        else     
            return distance;
      
    }
}
