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
		// Plays the footstep sound while the parent's runForward animation is playing. The once
		// flag starts the loop on the first running frame only, not on every frame.
		Animation animation = ((Component)((Component)this).transform.parent).animation;
		bool flag = animation.IsPlaying("runForward");
		if (flag)
		{
			bool flag2 = once;
			if (!flag2)
			{
				((Component)this).audio.Play();
			}
			once = true;
		}
		else
		{
			((Component)this).audio.Stop();
			once = false;
		}
	}

	public virtual void Main()
	{
	}
}
