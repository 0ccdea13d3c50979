/*
 * Waits 7 seconds after the object starts, then loads the Credits scene; Update does nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptGoToCredits : MonoBehaviour {
	public scriptGoToCredits () {
	}
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds (7);
		Application.LoadLevel ("Credits");
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
