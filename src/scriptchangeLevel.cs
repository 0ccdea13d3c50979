/*
 * F1 loads the scene after the one loaded at Start; from level 2 it loads 3.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class scriptchangeLevel : MonoBehaviour {
	public object nextlevel;
	
	public scriptchangeLevel () {
	}
	
	public virtual void Start () {
		nextlevel = Application.loadedLevel + 1;
	}
	
	public virtual void Update () {
		// LoadLevel is called by late binding because nextlevel is typed object.
		if (Input.GetKeyDown (KeyCode.F1)) UnityRuntimeServices.Invoke (typeof(Application), "LoadLevel", new object[]{nextlevel}, typeof(MonoBehaviour));
	}
	
	public virtual void Main () {
	}
}
