using UnityEngine;

[System.Serializable]
public class scriptTriggerSpikes : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isTriggered;
	public Transform[] spikes;

	static scriptTriggerSpikes()
	{
		isTriggered = false;
		return;
	}

	public scriptTriggerSpikes()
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
			int i;
			i = 0;
			Transform[] spikeList = spikes;
			// Every listed spike must carry scriptMovingSpikesSpeed, and an empty array does
			// nothing.
			for (int count = spikeList.Length; i < count; i++) {
				UnityScript.Lang.UnityRuntimeServices.Invoke(((Component) spikeList[i].transform).GetComponent("scriptMovingSpikesSpeed"), "PlayWithDelay", new object[0], typeof(MonoBehaviour));
			}
		}
		return;
	}
}
