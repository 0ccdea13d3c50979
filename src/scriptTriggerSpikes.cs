/*
 * When the Player enters the trigger, this calls PlayWithDelay on the scriptMovingSpikesSpeed of
 * each transform in spikes; the object stays active, so every entry repeats the calls.
 */
using UnityEngine;

[System.Serializable]
public class scriptTriggerSpikes : MonoBehaviour
{
	/// <summary>
	/// This flag is static and set false when the class loads; nothing here changes it.
	/// </summary>
	[System.NonSerialized]
	public static bool isTriggered;
	public Transform[] spikes;

	static scriptTriggerSpikes()
	{
		isTriggered = false;
	}

	public scriptTriggerSpikes()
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
			foreach (Transform spike in spikes) {
				UnityScript.Lang.UnityRuntimeServices.Invoke(spike.transform.GetComponent("scriptMovingSpikesSpeed"), "PlayWithDelay", new object[0], typeof(MonoBehaviour));
			}
		}
	}
}
