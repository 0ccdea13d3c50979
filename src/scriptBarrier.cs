/*
 * Opens a barrier once both assigned archers are no longer alive, and meanwhile destroys any
 * object tagged Dagger that hits it or enters its trigger. Update polls each archer's EnemyHealth
 * every frame. On the first frame both report not alive, it switches off its player collider and
 * particle emission and flags all enemies dead.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class scriptBarrier : MonoBehaviour {
	public Transform archer1;
	public Transform archer2;
	public bool once;
	
	public scriptBarrier () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		// The alive property is read by late binding, so its value goes through ToBool.
		if (!RuntimeServices.ToBool (UnityRuntimeServices.GetProperty (this.archer1.transform.GetComponent ("EnemyHealth"), "alive"))) {
			if (!RuntimeServices.ToBool (UnityRuntimeServices.GetProperty (this.archer2.transform.GetComponent ("EnemyHealth"), "alive"))) {
				if (!this.once) {
					this.active = false;
					this.transform.Find ("ZBarrierCollForPlayer").active = false;
					this.transform.GetChild (0).transform.particleEmitter.emit = false;
					this.transform.GetChild (1).transform.particleEmitter.emit = false;
					this.transform.GetChild (2).transform.particleEmitter.emit = false;
					this.transform.GetChild (3).transform.particleEmitter.emit = false;
					this.once = true;
					EnemyAIMagi.allEnemiesDead = true;
				}
			}
		}
	}
	
	public virtual void OnCollisionEnter (Collision other) {
		if (other.transform.tag == "Dagger") Object.Destroy (other.gameObject);
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "Dagger") Object.Destroy (other.gameObject);
	}
	
	public virtual void Main () {
	}
}
