/*
 * Pitches the body around its local right axis to follow the ground. It casts two downward rays
 * from a front and a back point in FixedUpdate and applies the resulting rate in Update. A shorter
 * hit gives a larger value, positive at the front and negative at the back, and their sum is the
 * pitch input.
 */
using UnityEngine;
/// <summary>
/// Контроллер сидения врага по земле спереди
/// </summary>
public class ForwardRay : MonoBehaviour
{
    public Transform RaiFront;
    public Transform RaiBack;
    public LayerMask raycastLayers;


    /// <summary>
    /// Set from the front ray, in the range 0..1, where 1 means the ground is right at the ray
    /// start.
    /// </summary>
    public float _SteerLeft;   //для определения угла поворота слева и справа
    public bool _LeftTurn;

    /// <summary>
    /// Set from the back ray, in the range -1..0.
    /// </summary>
    public  float _SteerRight;
    public  bool _RightTurn;

    private Transform MyTransform;
    /// <summary>
    /// Written only in FixedUpdate and read every frame by Rotation, so frames between physics
    /// steps reuse the last value.
    /// </summary>
    public float InputSteer;
    public float turnSpeed;

    public bool showGizmos = true;
    public float RayDistance = 2;
    public float groundedCheckOffset = 0.7f;


    void Start()
    {

        MyTransform = transform;



    }
    void Update()
    {
        Rotation();
    }
    void FixedUpdate()  //так как Raycasting() оказывает логическую  и физическую нагрузку, то перемещаем его в FixedUpdate
    {
         Raycasting();
    }


    /// <summary>
    /// Контроллер сидения врага спереди и определения угла поворота спереди
    /// </summary>
	private void Raycasting()
    {
      

        RaycastHit hit;

        // The ray starts groundedCheckOffset below RaiFront along its down direction and reaches
        // RayDistance further.
        bool front = Physics.Raycast(RaiFront.position + (RaiFront.up * -groundedCheckOffset), RaiFront.up * -1, out hit, RayDistance, raycastLayers);
        if (front)
        {
           
            // With RayDistance 2 and a hit at 0.5, this gives 1 - 0.25 = 0.75.
            _SteerLeft = Mathf.Lerp(1f, 0f, hit.distance / RayDistance);
            _LeftTurn = true;
        }
        else
        {
            _SteerLeft = 0;
            _LeftTurn = false;
        }
        bool back = Physics.Raycast(RaiBack.position + (RaiBack.up * -groundedCheckOffset), RaiBack.up * -1, out hit, RayDistance, raycastLayers);
        if (back)
        {
            // The same hit at the back gives -0.75, so equal front and back distances cancel to 0
            // and the pitch stays still.
            _SteerRight = Mathf.Lerp(-1f, 0f, hit.distance / RayDistance);
            _RightTurn = true;
        }
        else
        {
            _SteerRight = 0;
            _RightTurn = false;
        }

        if (_LeftTurn || _RightTurn)
        {
            // If only one ray hits, the other term is 0 and the body pitches toward that side's
            // value alone.
            InputSteer = _SteerLeft + _SteerRight;
        }
        else
        {
            InputSteer = 0;
        }

    }


    private void Rotation()
    {
        // The rate scales with turnSpeed and frame time, so the turn speed does not depend on
        // frame rate.
        float angle = InputSteer * turnSpeed * Time.deltaTime;
        MyTransform.RotateAround(-MyTransform.right, angle);
    }

	private void OnDrawGizmos()
    {
        if (!showGizmos || RaiFront == null || RaiBack == null) { return; }
        //лучи
        Gizmos.color = _LeftTurn ? Color.blue : Color.red;
        Gizmos.DrawLine(RaiFront.position + (RaiFront.up * -groundedCheckOffset), RaiFront.position + (RaiFront.up * -(groundedCheckOffset + RayDistance)));
        Gizmos.color = _RightTurn ? Color.blue : Color.red;
        Gizmos.DrawLine(RaiBack.position + (RaiBack.up * -groundedCheckOffset), RaiBack.position + (RaiBack.up * -(groundedCheckOffset + RayDistance)));
    }

}
