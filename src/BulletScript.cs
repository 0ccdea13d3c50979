/*
 * Flies a projectile at the player and applies damage once on contact. Start aims it and removes
 * it after seconds, Update moves it forward every frame, and OnCollisionEnter damages the player
 * or destroys the bullet on any other hit.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BulletScript : MonoBehaviour
{
	public int seconds;
	public float fireballDamage;
	/// <summary>
	/// Cleared on the first hit, so a further collision before Destroy takes effect deals no more
	/// damage.
	/// </summary>
	private bool isTriggered;
	public GameObject player;
	public object vignette;
	public object kamera;
	public GameObject sparks;
	public AudioClip fireballHit;
	public BulletScript()
	{
		seconds = 2;
		fireballDamage = 50;
		isTriggered = true;
	}
	public virtual IEnumerator Start()
	{
		sparks = (GameObject)Resources.Load("prefabSparks");
		if (RuntimeServices.EqualityOperator(kamera, null))
		{
			kamera = GameObject.FindGameObjectWithTag("MainCamera");
		}
		player = GameObject.FindGameObjectWithTag("Player").gameObject;
		// Targets one unit above the player's origin, in the player's local space.
		Vector3 pl = player.transform.TransformPoint(0, 1, 0);
		transform.LookAt(pl);
		yield return new WaitForSeconds(seconds);
		UnityEngine.Object.Destroy(gameObject);
	}
	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			// A Player lacking PlayerHealth takes no damage and does not destroy the bullet.
			if (other.gameObject.GetComponent("PlayerHealth") && isTriggered)
			{
				isTriggered = false;
				// Abs keeps the change negative; the default 50 subtracts 50.
				UnityRuntimeServices.Invoke((object)other.gameObject.GetComponent("PlayerHealth"), "AddjustCurrentHealth", new object[] {-Mathf.Abs(fireballDamage)}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke((object)RuntimeServices.Invoke((object)UnityRuntimeServices.GetProperty(kamera, "transform"), "GetComponent", new object[] {"CameraImageEffect"}), "ImageEffect", new object[] {}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke((object)other.gameObject.GetComponent("PlayerHealth"), "RegenTimer", new object[] {}, typeof(MonoBehaviour));
				UnityEngine.Object.Destroy(gameObject);
				print("fire");
			}
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	public virtual void Update()
	{
		// Moves 20 units per second along the forward axis set by LookAt.
		transform.Translate(Vector3.forward * Time.deltaTime * 20);
	}
}
