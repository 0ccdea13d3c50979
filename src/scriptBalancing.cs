/*
 * Sets the static balancing flag while a Player-tagged collider is inside this trigger and clears
 * it on exit. The flag is static and shared by every instance, so leaving any one trigger clears
 * it.
 */
using System;
using UnityEngine;
// Script for balancing character on edges
 [System.Serializable]
public class scriptBalancing : MonoBehaviour
{
	public static bool balancing;
	private CharacterMotor motor;
	
	public virtual void Start (){
		motor = (CharacterMotor) GameObject.FindGameObjectWithTag("Player").GetComponent("CharacterMotor");
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		if (other.tag == "Player")
			balancing = true;
	}
	
	public virtual void OnTriggerExit ( Collider other  ){
		if (other.tag == "Player")
			balancing = false;
	}
}
