using System;
using UnityEngine;
// Script for balancing character on edges
 [System.Serializable]
public class ar : MonoBehaviour
{
	/// <summary>
	/// The flag of scriptBalancing, which the animator reads, so every edge trigger writes the same
	/// value; leaving any one of them clears it.
	/// </summary>
	public static bool balancing { get { return scriptBalancing.balancing; } set { scriptBalancing.balancing = value; } }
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
