using System;
using UnityEngine;
// Script for balancing character on edges
 [System.Serializable]
public class ar : MonoBehaviour
{
	/// <summary>
	/// This is a shared static flag, so every trigger with this script writes the same value;
	/// leaving any one of them clears it.
	/// </summary>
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
