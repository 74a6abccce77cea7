/*
 * Moves a rigidbody from the public inputMoveDirection and inputJump fields. Input y turns the
 * body in Update, and input z sets a target velocity that FixedUpdate approaches with clamped
 * velocity-change forces. Gravity is added manually on every physics step. grounded is set by any
 * collision contact in OnCollisionStay and cleared at the end of FixedUpdate, so movement and
 * jumping apply only right after contact.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class CharacterControls : MonoBehaviour {
private bool grounded;


private Transform thisTransform;
private Vector3 targetVelocity,
gravityVelocity,
jumpVelocity;


[HideInInspector]
public Vector3 inputMoveDirection;

[HideInInspector]
public bool inputJump;

public float speed = 10.0f;

private float RotStand;

public float RotationSpeed = 90f;


public float gravity = 10.0f;
public float maxVelocityChange = 10.0f;
public bool canJump = true;
public float jumpHeight = 2.0f;


void Awake()
{
    thisTransform = transform;

    rigidbody.freezeRotation = true;
	
    rigidbody.useGravity = false;
	
	// The force is scaled by mass so that the acceleration equals gravity; it is computed once, so
	// later changes to gravity or mass are not picked up.
	gravityVelocity.Set(0.0f,(-gravity * rigidbody.mass),0.0f);
	
}


void Update()
{
	
if (grounded) {
float rot = inputMoveDirection.y * RotationSpeed * Time.deltaTime;
thisTransform.Rotate(0f, rot, 0f);

// The absolute turn input is kept so that FixedUpdate can add speed while turning.
RotStand = inputMoveDirection.y;

if(RotStand < 0f){
RotStand = -RotStand;
}
}



}




void FixedUpdate()
{

	
	if(inputMoveDirection.z == 0 && 
              inputMoveDirection.y == 0 && grounded){
			// Huge drag while grounded with no move or turn input stops the body from sliding.
			rigidbody.drag = 1000f;
		}
		else{
			rigidbody.drag = 0f;
		}
	
    if (grounded) {
        // Calculate how fast we should be moving
		
		inputMoveDirection.z = Mathf.Clamp(inputMoveDirection.z, -0.5f, 1f);
		
		if(inputMoveDirection.z > 0f){
		
		// Example: z 0.5 with full turn input gives 0.5 + 1/3 ≈ 0.83, times speed 10 ≈ 8.3
		// forward.
		targetVelocity.Set(0f,0f,(inputMoveDirection.z+RotStand/3f));
		}else{
		targetVelocity.Set(0f,0f,Mathf.Clamp((inputMoveDirection.z-RotStand/3f), -0.5f, 1f));
		}
        targetVelocity = transform.TransformDirection(targetVelocity);
        targetVelocity *= speed;
		// Apply a force that attempts to reach our target velocity
        Vector3 Velocity = rigidbody.velocity;
        Vector3 velocityChange = targetVelocity - Velocity;
		velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
		velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
		velocityChange.y = 0;
        rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
		

        // Jump
        if (canJump && inputJump) {

            jumpVelocity.Set(Velocity.x,CalculateJumpVerticalSpeed(),Velocity.z);
            rigidbody.velocity = jumpVelocity;
        }
    }
	
	// We apply gravity manually for more tuning control
    rigidbody.AddForce(gravityVelocity);

    grounded = false;
}



void OnCollisionStay() {
	
  grounded = true;  
	
	}


/// <summary>
/// Example: the defaults 2 and 10 give sqrt(40) ≈ 6.32 upward speed.
/// </summary>
float CalculateJumpVerticalSpeed()
{
    // From the jump height and gravity we deduce the upwards speed 
    // for the character to reach at the apex.

    return Mathf.Sqrt(2f*jumpHeight*gravity);
}
}
