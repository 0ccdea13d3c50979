/*
 * Keeps player health and alive state in static fields that other scripts read. UpOrDown adjusts
 * health, and OnGUI both shows it and detects death.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class Health : MonoBehaviour
{
	public static string enemy;

	public static int health = 100;
	public static bool alive = true;

	public virtual void OnGUI()
	{
		GUI.color = Color.red;
		if (Health.alive)
		{
			GUI.Label(new Rect(100, 100, 100, 100), Health.health.ToString());
		}
		else if (!Health.alive)
		{
			GUI.Label(new Rect(100, 100, 100, 100), "You were killed by " + Health.enemy.ToString());
		}

		// The alive check makes the death animation start only once.
		if (Health.health <= 0 && Health.alive)
		{
			Health.alive = false;
			PlayerAnimation.PlayAnim("onGround", 1, WrapMode.Once);
		}
	}

	public static void UpOrDown( int amount)
	{
		Health.health = Health.health + amount;
	}
	public virtual void Main()
	{
	}
}
