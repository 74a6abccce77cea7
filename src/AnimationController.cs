/*
 * Every Interval seconds, while the child VisibleCharacter reports visible and death is false,
 * cross-fades to idle, walk or run according to the rigidbody's horizontal speed, and plays walk
 * and run in reverse when moving away from root's facing.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
	public AnimationClip idle;
	public AnimationClip walk;
	public AnimationClip run;

	public float walkSpeed = 0.2f;
	public float runSpeed = 1f;
	public Transform root;
	
	private float Interval = 0.1f;
	
	private Rigidbody rigidbody_;



	[HideInInspector]
	public bool death;
	/// <summary>
	/// Vertical velocity is dropped so that falling or jumping does not count toward the speed
	/// thresholds.
	/// </summary>
	private Vector3 HorizontalMovement 
        {
            get
            {
                return new Vector3(rigidbody_.velocity.x, 0f, rigidbody_.velocity.z);
            }
		}
		
	private VisibleCharacter Visible;
	
	void Start () {

	rigidbody_ = gameObject.GetComponent<Rigidbody>();
	animation.wrapMode = WrapMode.Once;
		
	animation[idle.name].wrapMode = WrapMode.Loop;
	animation[walk.name].wrapMode = WrapMode.Loop;
	animation[run.name].wrapMode = WrapMode.Loop;

		animation.Stop();
		
	Visible = gameObject.GetComponentInChildren<VisibleCharacter>();	
	
	// A random first delay in [0, Interval) staggers the polling of many characters.
	InvokeRepeating("AnimationUpdate", Random.Range(0f, Interval), Interval);
	}
	
	void AnimationUpdate() {

	if(Visible.Visible && death == false){
		AnimationOn();
		}
	}
	
	void  AnimationOn(){

	Vector3 speedVector = HorizontalMovement;
	
		
	if (speedVector.magnitude < walkSpeed) {
			animation.CrossFade(idle.name);
		}else{
			 AnimationState state = animation[walk.name];
			
			// An angle of more than 91 degrees between root.forward and the motion counts as
			// moving backwards, so the playback sign flips.
			float backwards = Vector3.Angle(root.forward, speedVector) > 91 ? -1 : 1;
			// Example: with the defaults, a backward speed of 0.6 gives -0.6 and picks walk, since
			// 0.6 < runSpeed 1.
			float speed = backwards * Mathf.Clamp(speedVector.magnitude, 0.0f, 1.0f);
			animation[run.name].speed = speed;
			state.speed = speed;
	
			if (speedVector.magnitude < runSpeed) {
				animation.CrossFade(walk.name);
			}else{
				
				animation.CrossFade(run.name);
				}
			}
		}
	}
