/*
 * Moves a CharacterController forward and back with the Vertical axis and turns it with the mouse;
 * all of this stops once Health.alive is false.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Controls : MonoBehaviour
{
	public float speed = 6.0f;
	public float gravity = 20.0f;

	private Vector3 moveDirection = Vector3.zero;

	public virtual void FixedUpdate()
	{
		CharacterController controller = (CharacterController) GetComponent(typeof(CharacterController));

		if (controller.isGrounded && Health.alive)
		{
			// The direction is rebuilt only while grounded, so in the air the last horizontal
			// motion carries on while gravity keeps adding downward speed each step.
			moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}

		if (Health.alive)
		{
			float rotation = Input.GetAxis("Mouse X") * 200 * Time.deltaTime;
			controller.transform.Rotate(0, rotation, 0);
		}
		moveDirection.y -= gravity * Time.deltaTime;

		if (Health.alive)
			controller.Move(moveDirection * Time.deltaTime);
	}
	public virtual void Main()
	{
	}
}
