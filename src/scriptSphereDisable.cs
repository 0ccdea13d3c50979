using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptSphereDisable : MonoBehaviour
{
	public GameObject sphere;

	public scriptSphereDisable()
	{
	}

	public virtual void Start()
	{
		// Hides the sphere when the static checkpoint flag is already set at start.
		if (scriptPauseMenu.checkpoint)
		{
			sphere.active = false;
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Shows the Checkpoint child of prefabEndLevelGUI for one second, then ends the pause menu's
	/// checkpoint notice, and must be run as a coroutine.
	/// </summary>
	public virtual IEnumerator Show()
	{
		GameObject.Find("prefabEndLevelGUI").transform.Find("Checkpoint").active = true;
		yield return new WaitForSeconds(1);
		GameObject.Find("prefabEndLevelGUI").transform.Find("Checkpoint").active = false;
		scriptPauseMenu.saveSphere = false;
	}
}
