// Replacement for the Standard Assets CharacterMotor (an outside script), written from the game's calls:
// moves the CharacterController toward the direction PlatformInputController hands it, under gravity, and jumps.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	public float maxFallSpeed = 20;
}

[Serializable]
public class CharacterMotor : MonoBehaviour
{
	/// <summary>True while the air jump is still available.</summary>
	[NonSerialized]
	public static bool secondJump;
	public bool canControl = true;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	/// <summary>Set by PlatformInputController each frame.</summary>
	[NonSerialized]
	public Vector3 inputMoveDirection;
	private float groundAcceleration = 30;
	private float airAcceleration = 20;
	private const float maxSpeed = 10;
	private const float gravity = 10;
	private const float jumpSpeed = 4.5f;
	private Vector3 velocity;

	public virtual void SetGroundAcceleration(float acceleration)
	{
		groundAcceleration = acceleration;
	}

	public virtual void SetAirAcceleration(float acceleration)
	{
		airAcceleration = acceleration;
	}

	public virtual void Update()
	{
		// Without control it takes no input and no jump, but keeps falling.
		CharacterController controller = GetComponent<CharacterController>();
		bool grounded = controller.isGrounded;
		Vector3 horizontal = new Vector3(velocity.x, 0, velocity.z);
		Vector3 change = (canControl ? inputMoveDirection * maxSpeed : Vector3.zero) - horizontal;
		float step = (grounded ? groundAcceleration : airAcceleration) * Time.deltaTime;
		horizontal += change.magnitude > step ? change.normalized * step : change;
		float fall = grounded ? 0 : velocity.y;
		bool jumped = canControl && Input.GetButtonDown("Jump") && (grounded || secondJump);
		if (jumped)
		{
			// The ground jump makes the air jump available; the air jump uses it up.
			secondJump = grounded;
			fall = jumpSpeed;
		}
		fall = Mathf.Max(fall - gravity * Time.deltaTime, -movement.maxFallSpeed);
		velocity = new Vector3(horizontal.x, fall, horizontal.z);
		controller.Move(velocity * Time.deltaTime);
		if (jumped) GetComponent<scriptAnimator>().Jump();
	}
}
