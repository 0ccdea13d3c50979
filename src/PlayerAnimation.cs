using System;
using UnityEngine;

/// <summary>
/// Plays a clip on the Player-tagged object's Animation from anywhere, at the given speed and wrap mode.
/// </summary>
public static class PlayerAnimation
{
	public static void PlayAnim(string name, int speed, WrapMode wrapMode)
	{
		Animation playerAnimation = GameObject.FindGameObjectWithTag("Player").animation;
		playerAnimation[name].speed = speed;
		playerAnimation[name].wrapMode = wrapMode;
		playerAnimation.Play(name);
	}
}
