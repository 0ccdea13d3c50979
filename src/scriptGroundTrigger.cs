/*
 * Runs a floor switch that the player presses by standing on it. While a Player-tagged collider
 * stays inside, the switch plays its sound and press animation once, then calls "Use" or
 * "UseStopDown" by name on someObject's component named "script" plus the object's name. When
 * someOBJAnimation is set, the switch takes control away from the player, turns the camera to that
 * object and disables its own collider. After that, timed Invoke calls run ResetCamera, StopPlayer
 * and ResetSpeed in turn. Leaving the switch plays the animation backwards and calls "UseUp",
 * unless alwaysDown is set.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class scriptGroundTrigger : MonoBehaviour
{
	public GameObject someObject;

	public GameObject someOBJAnimation;

	public float timeToReset = 5f;

	public float timeOfCameraMovement = 1f;

	private SmoothFollow2D cameraScript;

	/// <summary>
	/// Holds the camera target from before the hand-off, so ResetCamera can put it back.
	/// </summary>
	private object tempPlayer;

	private GameObject cameraa;

	/// <summary>
	/// OnTriggerStay fires on every physics step, so this flag limits the sound and animation to
	/// the first step. OnTriggerExit clears it again.
	/// </summary>
	private bool once;

	[NonSerialized]
	public static bool onTrigger;

	public bool alwaysDown;

	/// <summary>
	/// Set to 0 on each stay step and to 1 by OnTriggerExit, which acts only while it is 0. A
	/// second exit with no stay in between is ignored.
	/// </summary>
	public int i;

	public GameObject player;

	public scriptGroundTrigger()
	{
	}

	static scriptGroundTrigger()
	{
	}

	public virtual void Awake()
	{
		// Needs a MainCamera-tagged object with a SmoothFollow2D component and a Player-tagged
		// object to exist when this loads.
		cameraScript = (SmoothFollow2D) GameObject.FindGameObjectWithTag("MainCamera").GetComponent("SmoothFollow2D");
		cameraa = GameObject.FindGameObjectWithTag("MainCamera").gameObject;
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			i = 0;
			if (!once)
			{
				audio.Play();
				this.transform.animation["animGroundTrigger"].speed = 1;
				this.transform.animation.Play();
				once = true;
				onTrigger = false;
			}
			if (someObject)
			{
				if (!alwaysDown)
				{
					// Unlike the sound, this call is not guarded by once, so "Use" runs again on
					// every physics step the player stays.
					UnityRuntimeServices.Invoke(someObject.GetComponent(RuntimeServices.op_Addition("script", someObject.name)), "Use", new object[0], typeof(MonoBehaviour));
				}
				else
				{
					UnityRuntimeServices.Invoke(someObject.GetComponent(RuntimeServices.op_Addition("script", someObject.name)), "UseStopDown", new object[0], typeof(MonoBehaviour));
					// Turning the collider off keeps the switch down, because no exit event can
					// fire afterwards.
					this.transform.collider.enabled = false;
				}
			}
			if (someOBJAnimation)
			{
				// Freezes movement, turning and the player's own animator, so the camera pan plays
				// while the player stands idle.
				RuntimeServices.SetProperty(other.transform.GetComponent("CharacterMotor"), "canControl", false);
				RuntimeServices.SetProperty(other.transform.GetComponent("PlatformInputController"), "autoRotate", false);
				RuntimeServices.SetProperty(other.transform.GetComponent("scriptAnimator"), "enabled", false);
				player.animation.Play("Idle");
				tempPlayer = cameraScript.target;
				cameraScript.smoothTime = timeOfCameraMovement;
				cameraScript.target = someOBJAnimation.transform;
				// A root named prefabMovingPlatform01 gets "Use"; every other root gets
				// "UseStopDown".
				if (someOBJAnimation.transform.root.name != "prefabMovingPlatform01")
				{
					someOBJAnimation.audio.Play();
					UnityRuntimeServices.Invoke(someOBJAnimation.GetComponent(RuntimeServices.op_Addition("script", someOBJAnimation.name)), "UseStopDown", new object[0], typeof(MonoBehaviour));
				}
				else
				{
					someOBJAnimation.audio.Play();
					UnityRuntimeServices.Invoke(someOBJAnimation.GetComponent(RuntimeServices.op_Addition("script", someOBJAnimation.name)), "Use", new object[0], typeof(MonoBehaviour));
				}
				this.transform.collider.enabled = false;
				// With timeToReset 5 and timeOfCameraMovement 1, the camera target returns at 5 s.
				// Smoothing resets and control comes back at 6 s.
				Invoke("ResetCamera", timeToReset);
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (!alwaysDown && other.transform.tag == "Player" && i == 0)
		{
			i++;
			// A negative speed runs the press clip backwards, so the switch rises.
			this.transform.animation["animGroundTrigger"].speed = -1f;
			this.transform.animation.Play();
			once = false;
			onTrigger = true;
			print("USEUP");
			if (someObject)
				UnityRuntimeServices.Invoke(someObject.GetComponent(RuntimeServices.op_Addition("script", someObject.name)), "UseUp", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual void ResetCamera()
	{
		// Restores the target saved in OnTriggerStay, coercing it back from object to Transform.
		cameraScript.target = RuntimeServices.Coerce(tempPlayer, typeof(Transform)) as Transform;
		StartCoroutine_Auto(StopPlayer());
		Invoke("ResetSpeed", timeOfCameraMovement);
	}

	public virtual void ResetSpeed()
	{
		cameraScript.smoothTime = 0.5f;
	}

	public virtual IEnumerator StopPlayer()
	{
		yield return new WaitForSeconds(1);
		RuntimeServices.SetProperty(player.transform.GetComponent("CharacterMotor"), "canControl", true);
		RuntimeServices.SetProperty(player.transform.GetComponent("PlatformInputController"), "autoRotate", true);
		RuntimeServices.SetProperty(player.transform.GetComponent("scriptAnimator"), "enabled", true);
	}

	public virtual void Main()
	{
	}
}
