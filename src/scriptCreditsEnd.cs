/*
 * Plays the main camera's default animation 56 seconds after start, then loads beforeMainMenu 5
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptCreditsEnd : MonoBehaviour {
	public scriptCreditsEnd () {
	}
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds (56);
		GameObject.FindGameObjectWithTag ("MainCamera").animation.Play ();
		yield return new WaitForSeconds (5);
		Application.LoadLevel ("beforeMainMenu");
	}
	
	public virtual void Main () {
	}
}
