/*
 * Moves a pillar vertically between lowest and highest. Use lowers it at down units per second per
 * call while it is above lowest. UseUp runs as a coroutine and raises it at up units per second
 * each frame while scriptGroundTrigger.onTrigger holds. UseStopDown steps it down after delay, and
 * Use2 plays PillarDown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptpref_pillar_static02 : MonoBehaviour {
	public float highest;
	public float lowest;
	public float up;
	public float down;
	public float speedStopDown;
	public float delay;
	public float down1;
	public float up1;
	/// <summary>
	/// Stays true until Use starts the audio and is reset by UseUp, so Use starts the sound once
	/// per descent.
	/// </summary>
	private bool once;
	
	public scriptpref_pillar_static02 () {
		up = 0.3f;
		down = 0.05f;
		down1 = 0.05f;
		up1 = 0.3f;
		once = true;
	}
	
	public virtual void Start () {
		up1 = up;
		down1 = down;
	}
	
	public virtual void Use () {
		if (once) {
			audio.Play ();
			once = false;
		}
		float y;
		Vector3 position;
		if (transform.position.y > lowest) {
			y = transform.position.y - Time.deltaTime * down;
			position = transform.position;
			position.y = y;
			transform.position = position;
		}
	}
	
	public virtual IEnumerator UseUp () {
		audio.PlayOneShot (audio.clip);
		once = true;
		while (scriptGroundTrigger.onTrigger) {
			if (transform.position.y < highest) {
				float y = transform.position.y + Time.deltaTime * up;
				Vector3 position = transform.position;
				position.y = y;
				transform.position = position;
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator UseStopDown () {
		yield return new WaitForSeconds (delay);
		print ("HI " + highest);
		print ("LO " + lowest);
		float i = highest;
		// Steps down from highest and clamps the last step to lowest; with highest 3, lowest 0 and
		// step 2 it sets 3, 1, then 0.
		while (i > lowest - speedStopDown) {
			yield return new WaitForSeconds (0);
			float y = Mathf.Max (i, lowest);
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
			i -= speedStopDown;
		}
	}
	
	public virtual void Use2 () {
		animation.Play ("PillarDown");
	}
	
	public virtual void Main () {
	}
}
