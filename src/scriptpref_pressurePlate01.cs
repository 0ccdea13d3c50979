/*
 * Use plays PillarDown and ends once the clip's length has passed, so a caller starting it as a
 * coroutine finishes with the animation.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class scriptpref_pressurePlate01 : MonoBehaviour {
	
	
	public virtual void  Start (){}
	
	public virtual void  Update (){}
	
	public virtual IEnumerator  Use (){
		animation.Play("PillarDown");
		yield return new WaitForSeconds(animation["PillarDown"].clip.length);
	}
	
	public virtual void  Main (){}
}
