/*
 * Use and UseStopDown both wait SomeObjectDelay seconds, then play the object's default animation;
 * because they are iterators, they only do this when run as coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptpref_platform_static01 : MonoBehaviour {
	public float SomeObjectDelay;
	
	public scriptpref_platform_static01 () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator Use () {
		yield return new WaitForSeconds (SomeObjectDelay);
		animation.Play ();
	}
	
	public virtual IEnumerator UseStopDown () {
		yield return new WaitForSeconds (SomeObjectDelay);
		animation.Play ();
	}
	
	public virtual void Main () {
	}
}
