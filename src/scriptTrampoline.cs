/*
 * Gives the player a single upward push on entering.
 */
using UnityEngine;
using System;

[Serializable]
public class scriptTrampoline : MonoBehaviour {
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		if (other.tag == "Player")
		{
			((CharacterController)other.GetComponent("CharacterController")).Move(Vector3.up * 100 * Time.deltaTime);
		}
	}
	
	public virtual void  Main (){}
}
