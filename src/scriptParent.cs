/*
 * Makes a trigger volume carry the player. On entry the player becomes a child of this object and
 * the camera follows it. On exit the player is detached and the camera follows the player again.
 * onMovingPlatform is a static flag shared by all instances.
 */
using UnityEngine;

public class scriptParent : MonoBehaviour {

	public SmoothFollow2D cameraScript;
	public static bool onMovingPlatform;

	public virtual void Start (){
		cameraScript = (SmoothFollow2D)GameObject.FindGameObjectWithTag("MainCamera").GetComponent("SmoothFollow2D");
	}

	public virtual void OnTriggerEnter (Collider other){
		if(other.transform.tag == "Player"){
			print("Parented");
			other.transform.parent = gameObject.transform;
			onMovingPlatform = true;
			cameraScript.target = transform;
		}
	}
	
	public virtual void OnTriggerExit (Collider other){
		if(other.transform.tag == "Player"){
			print("parent link is removed");
			other.transform.parent = null;
			onMovingPlatform = false;
			cameraScript.target = other.transform;
		}
	}
	
	public virtual void Main (){
	}
	
	static scriptParent (){
		onMovingPlatform = false;
	}
}
