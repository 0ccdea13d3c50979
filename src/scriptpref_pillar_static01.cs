using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptpref_pillar_static01 : MonoBehaviour {
	public float highest;
	public float lowest;
	public float speedUp;
	public float speedDown;
	public float speedStopDown;
	public float delay;
	public float down1;
	public float up1;
	public float volume;
	
	public scriptpref_pillar_static01 () {
	}
	
	public virtual void Use () {
		float y;
		Vector3 position;
		// Each call sinks by a fixed speedDown with no deltaTime, so the speed depends on how
		// often this is called; it stops once at or below lowest.
		if (transform.position.y > lowest) {
			y = transform.position.y - speedDown;
			position = transform.position;
			position.y = y;
			transform.position = position;
		}
	}
	
	public virtual IEnumerator UseUp () {
		// Rises by speedUp each step only while the ground trigger flag stays set; clearing the
		// flag ends the coroutine.
		while (scriptGroundTrigger.onTrigger) {
			yield return new WaitForSeconds (0);
			if (transform.position.y < highest) {
				float y = transform.position.y + speedUp;
				Vector3 position = transform.position;
				position.y = y;
				transform.position = position;
			}
		}
	}
	
	/// <summary>
	/// After delay, snaps y to highest and steps it down by speedStopDown per wait, ending at lowest.
	/// A speedStopDown of zero or less never ends the loop.
	/// </summary>
	public virtual IEnumerator UseStopDown () {
		yield return new WaitForSeconds (delay);
		print ("HI " + highest);
		print ("LO " + lowest);
		audio.Play ();
		float i = highest;
		while (i > lowest - speedStopDown) {
			yield return new WaitForSeconds (0);
			float y = Mathf.Max (i, lowest);
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
			// The last y written is lowest; e.g. highest 5, lowest 0, step 2 sets 5, 3, 1, 0.
			i -= speedStopDown;
		}
		audio.Stop ();
	}
	
	public virtual IEnumerator Use2 () {
		print ("USE2");
		audio.Play ();
		animation.Play ("PillarDown");
		// Sound lasts exactly as long as the PillarDown clip, so the clip must exist on the
		// animation.
		yield return new WaitForSeconds (animation["PillarDown"].clip.length);
		audio.Stop ();
	}
	
	public virtual void Main () {
	}
}
