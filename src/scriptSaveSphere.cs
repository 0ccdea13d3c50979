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
		// Clears the shared flag on level load so a checkpoint from an earlier run does not carry
		// over.
		scriptPauseMenu.saveSphere = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		bool flag = ((Component)other.transform).tag == "Player";
		if (flag)
		{
			// Checks for a parent because the whole parent object is destroyed later in this
			// method.
			bool flag2 = ((Component)this).transform.parent != (UnityEngine.Object)null;
			if (flag2)
			{
				AudioClip clip = ((Component)this).audio.clip;
				Vector3 position = other.transform.position;
				// Plays the sound at the player's position with PlayClipAtPoint rather than from
				// this object's own AudioSource, so it keeps playing after this object is
				// destroyed.
				AudioSource.PlayClipAtPoint(clip, position, volume);
				bool flag3 = wrongway != (UnityEngine.Object)null;
				if (flag3)
				{
					// Relies on wrongway having an emitter at child 0 and a sphere with
					// scriptSphereDisable at child 1.
					Transform child = wrongway.GetChild(0);
					Transform emitterTransform = child.transform;
					((Component)emitterTransform).particleEmitter.emit = true;
					Transform child2 = wrongway.GetChild(1);
					Transform sphereTransform = child2;
					((Component)sphereTransform).active = true;
					object obj = ((Component)wrongway.GetChild(1)).GetComponent("scriptSphereDisable");
					UnityRuntimeServices.Invoke(obj, "Show", new object[0], typeof(MonoBehaviour));
				}
				else
				{
					string message = "wrong way not assigned to prefabSaveSphere";
					print((object)message);
				}
				// Sets both static flags before Save is called, so the saved state includes the
				// checkpoint.
				scriptPauseMenu.saveSphere = true;
				scriptPauseMenu.checkpoint = true;
				// Destroy takes effect at the end of the frame, so the Save call and the
				// deactivation below still run.
				UnityEngine.Object.Destroy(((Component)this).transform.parent.gameObject);
				object obj2 = ((Component)levelManager).GetComponent("save_load");
				UnityRuntimeServices.Invoke(obj2, "Save", new object[0], typeof(MonoBehaviour));
				string message2 = "CheckPoint";
				print((object)message2);
				Transform transform3 = this.transform;
				((Component)transform3).active = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
