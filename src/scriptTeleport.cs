using UnityEngine;

[System.Serializable]
public class scriptTeleport : MonoBehaviour
{
	public Transform playerGoTo;
	public float volume;

	public scriptTeleport()
	{
		return;
	}

	public virtual void Start()
	{
		return;
	}

	public virtual void Update()
	{
		return;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((((Component) other.transform).tag == "Player")) {
			AudioSource.PlayClipAtPoint(((Component) this).audio.clip, playerGoTo.transform.position, volume);
			((Component) this).active = false;
			other.transform.position = playerGoTo.transform.position;
		}
		return;
	}
}
