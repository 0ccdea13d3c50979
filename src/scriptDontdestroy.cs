/*
 * Marks this object with DontDestroyOnLoad on Awake, so it survives scene loads.
 */
using UnityEngine;

[System.Serializable]
public class scriptDontdestroy : MonoBehaviour {

	public scriptDontdestroy() :base () { }

	
	public void Awake () {
		DontDestroyOnLoad(transform);
	}
	
	public void Update () {
		
	
	
	}

}
