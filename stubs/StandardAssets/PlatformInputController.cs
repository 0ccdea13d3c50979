// Replacement for the Standard Assets PlatformInputController (an outside script), written from the game's calls:
// turns the Horizontal and Vertical axes into the motor's move direction and the player's facing.
using System;
using UnityEngine;

[Serializable]
public class PlatformInputController : MonoBehaviour
{
	public bool autoRotate = true;

	public virtual void Update()
	{
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (direction.magnitude > 1) direction = direction.normalized;
		GetComponent<CharacterMotor>().inputMoveDirection = direction;
		if (autoRotate && direction != Vector3.zero) transform.rotation = Quaternion.LookRotation(direction);
	}
}
