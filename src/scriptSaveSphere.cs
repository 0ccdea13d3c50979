/*
 * Checkpoint trigger: when the player touches a sphere that has a parent, it plays its clip at the
 * player and fires the wrongway marker's particles and Show method. It then sets the pause menu's
 * checkpoint flags, destroys its parent and calls Save on the level manager's save_load component.
 * Start clears saveSphere, so each load begins without a checkpoint flag.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptSaveSphere : MonoBehaviour
{
	public Transform levelManager;

	public Transform wrongway;

	public float volume;

	public virtual void Start()
	{
		scriptPauseMenu.saveSphere = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			// The parent is what gets destroyed below, and Unity destroys this child sphere with
			// it.
			if (transform.parent != null)
			{
				AudioSource.PlayClipAtPoint(audio.clip, other.transform.position, volume);
				if (wrongway != null)
				{
					wrongway.GetChild(0).transform.particleEmitter.emit = true;
					wrongway.GetChild(1).active = true;
					UnityRuntimeServices.Invoke(wrongway.GetChild(1).GetComponent("scriptSphereDisable"), "Show", new object[0], typeof(MonoBehaviour));
				}
				else
				{
					print("wrong way not assigned to prefabSaveSphere");
				}
				scriptPauseMenu.saveSphere = true;
				scriptPauseMenu.checkpoint = true;
				// Unity defers Destroy to the end of the frame, so Save and the lines after it
				// still run.
				UnityEngine.Object.Destroy(transform.parent.gameObject);
				UnityRuntimeServices.Invoke(levelManager.GetComponent("save_load"), "Save", new object[0], typeof(MonoBehaviour));
				print("CheckPoint");
				transform.active = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
