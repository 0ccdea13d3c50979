/*
 * A slope trigger that flags sliding while the player is inside, stops auto-rotation and turns the
 * player to face down the slope. Leaving the trigger undoes both flags.
 */
using UnityEngine;
using System;

[Serializable]
public class scriptSlide : MonoBehaviour {
	
	/// <summary>
	/// Static, so every slide shares one flag.
	/// </summary>
	[NonSerialized]
	public static bool sliding = false;
	CharacterMotor motor;
	PlatformInputController inputControll;
	
	public virtual void  Start (){
		motor = ((CharacterMotor)GameObject.FindGameObjectWithTag("Player").GetComponent("CharacterMotor"));
		inputControll = ((PlatformInputController)GameObject.FindGameObjectWithTag("Player").GetComponent("PlatformInputController"));
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		if (other.tag == "Player")
		{
			//the character motor will not be changing direction.
			sliding = true;
			//the player shouldn't be rotating.
			inputControll.autoRotate = false;
			
			print("this" + transform.rotation.eulerAngles + " other" + other.transform.rotation.eulerAngles);
			
			//make the player face the way the slope is facing.
			Quaternion rotation = other.transform.rotation;
			Vector3 angles = rotation.eulerAngles;
			// Player yaw becomes the slope yaw plus 90. A slope at 30 degrees gives 120 degrees,
			// and pitch and roll are kept.
			angles.y = (transform.rotation.eulerAngles.y + 90);
			rotation.eulerAngles = angles;
			other.transform.rotation = rotation;
		}
	}
	
	/// <summary>
	/// Restores rotation whenever the player exits, whichever slide it was.
	/// </summary>
	public virtual void  OnTriggerExit ( Collider other   ){
		if (other.tag == "Player")
		{
			scriptSlide.sliding = false;
			inputControll.autoRotate = true;
		}
	}
	
	public virtual void  Main (){}
}
