/*
 * Each frame copies the joystick axes into CharacterControls' move direction and the Jump button
 * into its jump flag, sending zero movement once HealthWolf sets death.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour {
	private CharacterControls motor;
	private Vector3 directionVector;
	public VCAnalogJoystickBase joy;
	[HideInInspector]
	public bool death;
	// Use this for initialization
	void Start () {
		motor = gameObject.GetComponent<CharacterControls>();
		// The Speed upgrade is a fraction scaled by 6: 0.5 adds 3 to the motor speed.
		motor.speed += PlayerPrefs.GetFloat("Speed")*6.0f;
	}
	
	// Update is called once per frame
	void Update () {
		directionVector.z = joy.AxisY;
		directionVector.y =joy.AxisX;
		if (death) directionVector = Vector3.zero;
		motor.inputMoveDirection = directionVector;
		motor.inputJump = Input.GetButton("Jump");
	}
}
