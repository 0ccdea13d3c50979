/*
 * When an object tagged Player enters the trigger, logs it and sets the static
 * scriptPauseMenu.spikes flag to true.
 */
using UnityEngine;

[System.Serializable]
public class scriptSpikes : MonoBehaviour {
	public scriptSpikes () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "Player") {
			print ("spikes");
			scriptPauseMenu.spikes = true;
		}
	}
	
	public virtual void Main () {
	}
}
