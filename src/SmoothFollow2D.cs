/*
 * Moves this object toward a target's position plus a fixed offset, easing each axis separately
 * with Mathf.SmoothDamp once per physics step. Start aims at the first child of the object tagged
 * "Player". While scriptParent.onMovingPlatform is true, FixedUpdate aims at that object's parent
 * instead and starts smoothChange again. The velocity field carries SmoothDamp's speed from one
 * step to the next.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {

	/// <summary>
	/// 0.3 is the default that Mathf.SmoothDamp uses as its approximate time, in seconds, to reach
	/// the target.
	/// </summary>
	public SmoothFollow2D() :base () { smoothTime = 0.3f; } 
	
	public Transform target;
	public float smoothTime;
	
	public float distanceX;
	public float distanceY;
	public float distanceZ;
	
	private Transform thisTransform;
	/// <summary>
	/// SmoothDamp updates each component by ref, so these values must persist between FixedUpdate
	/// calls.
	/// </summary>
	private Vector3 velocity;
	private Vector3 tempVector;

	public void Start () {
		thisTransform = transform;
		target = GameObject.FindGameObjectWithTag ("Player").transform.GetChild(0).transform;
		}

	public void FixedUpdate () {
		
		if(scriptParent.onMovingPlatform){
			target = GameObject.FindGameObjectWithTag ("Player").transform.parent.transform;
			StartCoroutine ("smoothChange");
			print("onMovingPlatform");
			}
		
		// A Transform converts to false here when it is null or destroyed, so the camera stays put
		// without a target.
		if (target) {
			
			// Each axis writes the position back before the next axis reads it, and no axis
			// depends on another's result.
			float newPosX = Mathf.SmoothDamp (thisTransform.position.x, target.position.x + distanceX, ref velocity.x, smoothTime);
			thisTransform.position = new Vector3 (newPosX, thisTransform.position.y, thisTransform.position.z);
			
			float newPosY = Mathf.SmoothDamp (thisTransform.position.y, target.position.y + distanceY, ref velocity.y, smoothTime);
			thisTransform.position = new Vector3 (thisTransform.position.x, newPosY, thisTransform.position.z);
			
			float newPosZ = Mathf.SmoothDamp (thisTransform.position.z, target.position.z + distanceZ, ref velocity.z, smoothTime);
			thisTransform.position = new Vector3 (thisTransform.position.x, thisTransform.position.y, newPosZ);
		
		}
	
	}
	
	 public IEnumerator smoothChange() {
		yield return new WaitForSeconds(1);
		Mathf.Clamp (Time.time, 0, smoothTime);
	}
	
}
