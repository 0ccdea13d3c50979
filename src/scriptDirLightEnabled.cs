/*
 * Sets transform.active to true in Awake, in Start and again on every Update.
 */
using UnityEngine;

[System.Serializable]
public class scriptDirLightEnabled : MonoBehaviour {
	public scriptDirLightEnabled () {
	}
	
	public virtual void Awake () {
		transform.active = true;
	}
	
	public virtual void Start () {
		transform.active = true;
	}
	
	public virtual void Update () {
		transform.active = true;
	}
	
	public virtual void Main () {
	}
}
