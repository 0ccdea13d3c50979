/*
 * A one-shot trigger: when the Player enters, it plays its clip at the player, starts the
 * MagicBarrier sound and particle emitters, calls Spawn on Magi's EnemyAIMagi, then deactivates
 * its own object.
 */
using UnityEngine;

[System.Serializable]
public class scriptSpawnEnemies : MonoBehaviour
{
	public Transform Archer;
	public Transform MagicBarrier;
	public Transform Magi;
	public float volume;

	public scriptSpawnEnemies()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player") {
			AudioSource.PlayClipAtPoint(this.audio.clip, other.transform.position, this.volume);
			MagicBarrier.audio.Play();
			foreach (Transform obj in MagicBarrier){
				// The child named ZBarrierCollForPlayer is skipped, so only the other children
				// emit particles.
				if ((obj.transform.name != "ZBarrierCollForPlayer")) {
					obj.transform.particleEmitter.emit = true;
				}
			}
			UnityScript.Lang.UnityRuntimeServices.Invoke(Magi.transform.GetComponent("EnemyAIMagi"), "Spawn", new object[0], typeof(MonoBehaviour));
			// An inactive object gets no more trigger events, so the spawn happens once.
			this.active = false;
		}
	}
}
