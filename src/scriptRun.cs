/*
 * Starts this object's audio when the parent's runForward animation begins and stops it otherwise;
 * once stops Play from restarting every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptRun : MonoBehaviour
{
	public bool once;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (transform.parent.animation.IsPlaying("runForward"))
		{
			if (!once)
			{
				audio.Play();
			}
			once = true;
		}
		else
		{
			audio.Stop();
			once = false;
		}
	}

	public virtual void Main()
	{
	}
}
