/*
 * Drives the player's dagger throw. Shoot works only when the player is grounded and the previous
 * throw has finished. It locks player control, triggers the attack animation, and schedules
 * InsDagger 0.2 s later. Update turns the player toward the target while t climbs from 0 to 1,
 * then restores control and re-arms attacking 0.2 s after that. InsDagger plays the sound, spawns
 * daggerGO half a unit above the player, and hands the aim point to its scriptDagger.
 */
using System;
using UnityEngine;

 [System.Serializable]
public class scriptAttack : MonoBehaviour
{
	private Vector3 targetPoint;
	/// <summary>
	/// Assigned in Start. With several instances, the last one to start is stored.
	/// </summary>
	public static scriptAttack instance;
	private float t;
	private bool shooting;
	private CharacterMotor charMotor;
	private PlatformInputController inputControll;
	private GameObject daggerTemp;
	private Vector3 daggerTarget;
	public float volume;
	private Vector3 thisPosition;
	private bool canAttack;
	public GameObject daggerGO;
	public object controller;
	public AudioSource AudioSource1;
	public AudioClip daggerClip;
	
	public scriptAttack(){
		t = 1;
		canAttack = true;
	}
	
	public virtual void Start (){
		instance = this;
		charMotor = (CharacterMotor)gameObject.GetComponent("CharacterMotor");
		inputControll = (PlatformInputController)gameObject.GetComponent("PlatformInputController");
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}
	
	/// <summary>
	/// targetPoint is flattened to the player's height so the turn stays horizontal. With correct,
	/// the dagger aims 0.5 above that point, matching its spawn height. Otherwise it aims at the
	/// raw target.
	/// </summary>
	public virtual void Shoot ( Vector3 target , bool correct  ){
		if ((controller as CharacterController).isGrounded && (gameObject.GetComponent("CharacterController") as CharacterController).isGrounded) {
			// t >= 1 means the last turn is done. canAttack stays false until WaitWhitAttack runs.
			if (t >= 1 && canAttack) {
				canAttack = false;
				targetPoint = target;
				targetPoint.y = transform.position.y;
				charMotor.canControl = false;
				inputControll.autoRotate = false;
				(gameObject
					.GetComponent("scriptAnimator") as dynamic)
					.Attacking();
				Invoke("InsDagger", 0.2f);
				shooting = true;
				t = 0;
				if (correct) {
					daggerTarget = targetPoint;
					daggerTarget.y = daggerTarget.y + 0.5f;
				} else
					daggerTarget = target;
			}
		}
	}
	
	public virtual void Update (){
		if (t < 1 && (controller as CharacterController).isGrounded) {
			Quaternion target = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, target, t);
			// t grows by 2 per second, so the turn takes about 0.5 s. At 60 fps that is roughly 30
			// frames. t also serves as the Slerp blend factor.
			t += Time.deltaTime * 2;
		} else if (shooting && (controller as CharacterController).isGrounded) {
			shooting = false;
			charMotor.canControl = true;
			inputControll.autoRotate = true;
			Invoke("WaitWhitAttack", 0.2f);
		}
	}
	
	public virtual void InsDagger (){
		AudioSource1.PlayOneShot(daggerClip);
		thisPosition = transform.position;
		thisPosition.y = thisPosition.y + 0.5f;
		daggerTemp = (GameObject)Instantiate(daggerGO, thisPosition, Quaternion.identity);
		((scriptDagger) daggerTemp.GetComponentInChildren(typeof(scriptDagger))).DeterminePath(daggerTarget);
	}
	
	public virtual void WaitWhitAttack (){
		canAttack = true;
	}
}
