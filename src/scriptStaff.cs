/*
 * Damages the player when a skeleton's attack1 clip lands on the staff trigger. isTriggered limits
 * each attack1 play to one hit, and Update re-arms it whenever the clip is not playing. Unassigned
 * target and skeleton default to the Player-tagged object, and kamera defaults to the
 * MainCamera-tagged one.
 */
using UnityEngine;

[System.Serializable]
public class scriptStaff : MonoBehaviour
{
	public Transform skeleton;
	public Transform target;
	public bool isTriggered;
	public object kamera;
	
	public scriptStaff(){
		// Starts armed so the first swing can hit.
		isTriggered = true;
	}
	
	public virtual void Start (){
		if (target == null)
			target = GameObject.FindGameObjectWithTag("Player").transform;
		if (skeleton == null)
			skeleton = GameObject.FindGameObjectWithTag("Player").transform;
		if (kamera == null)
			kamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	public virtual void Update (){
		Component _playerHealth = target.transform.GetComponent("PlayerHealth");
		
		if (skeleton.animation.IsPlaying("attack1")==false)
			isTriggered = true;		
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		// A hit counts only while attack1 plays, before 0.8 s into the clip, and only on a
		// grounded Player. The tag is tested first, so other colliders need no CharacterController.
		if (skeleton.animation.IsPlaying("attack1") && other.transform.tag=="Player" && (other.transform.GetComponent("CharacterController") as CharacterController).isGrounded && ! (skeleton.animation["attack1"].time >= 0.8f)) {			
				if (isTriggered){
					print("HIT");
				
					Component _playerHealth = target.transform.GetComponent("PlayerHealth");
					(_playerHealth as dynamic).AddjustCurrentHealth(-10);
					// ImageEffect on the camera and RegenTimer on the player's health are both
					// called by name with no arguments.
					UnityScript.Lang.UnityRuntimeServices.Invoke((kamera as GameObject).transform.GetComponent("CameraImageEffect"), "ImageEffect", new object[0], typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Invoke(_playerHealth, "RegenTimer", new object[0], typeof(MonoBehaviour));
				}
				// This is cleared on every qualifying contact, so only the first one in a swing
				// deals damage.
				isTriggered = false;
		  }
	 }
}
