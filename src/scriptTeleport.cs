/*
 * When the Player enters the trigger, this plays its clip at the destination, deactivates its own
 * object so it fires once, and moves the player to playerGoTo's position.
 */
using UnityEngine;

[System.Serializable]
public class scriptTeleport : MonoBehaviour
{
	public Transform playerGoTo;
	public float volume;

	public scriptTeleport()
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
			AudioSource.PlayClipAtPoint(audio.clip, playerGoTo.transform.position, volume);
			active = false;
			other.transform.position = playerGoTo.transform.position;
		}
	}
}
