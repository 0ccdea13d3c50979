/*
 * Sets the playback speed of the object's default animation clip. When shootSwitch is off, it
 * plays the clip after delayTimeIfShootSwitchFalse seconds; otherwise playback waits for Use.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class scriptAnimSpeed : MonoBehaviour
{
	public float animationSpeed = 1f;
	public float delayTimeIfShootSwitchFalse;
	public bool shootSwitch;

	public virtual void Start()
	{
		transform.animation[transform.animation.clip.name].speed = animationSpeed;
		if (!shootSwitch) Invoke("Delay", delayTimeIfShootSwitchFalse);
	}

	public virtual void Update()
	{
	}

	public virtual void Delay()
	{
		animation.Play();
	}

	public virtual void Use()
	{
		animation.Play();
	}
	public virtual void Main()
	{
	}
}
