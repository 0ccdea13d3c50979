/*
 * Turns this object toward the target after movement each frame, either eased or instantly.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6;
	public bool smooth = true;

	public virtual void LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				var rotation = Quaternion.LookRotation(target.position - transform.position);
				// The blend step is deltaTime times damping, so at 60 fps with damping 6 a tenth
				// of the remaining angle is closed each frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}

	public virtual void Start()
	{
		if (rigidbody as Rigidbody)
		{
			// Stops physics from rotating the body, which would fight the rotation set here.
			rigidbody.freezeRotation = true;
		}
	}
	public virtual void Main()
	{
	}
}
