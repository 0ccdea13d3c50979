using System;
using UnityEngine;

/// <summary>
/// An enemy's attacks. EnemyAI enables it every frame while the player is within reach; while enabled it plays a random
/// clip of attackArray whenever none of them is playing. Once that attack has ended it turns itself off, so the next one
/// starts a frame later (scriptSword re-arms in that frame) and only while EnemyAI still attacks. EnemyAI and scriptSword
/// read attackArray and randAttack.
/// </summary>
[Serializable]
public class scriptEnemyAttack : MonoBehaviour
{
	public AnimationClip[] attackArray;
	public int randAttack;
	private bool attacking;

	public virtual void Update()
	{
		foreach (AnimationClip attack in attackArray)
		{
			if (animation.IsPlaying(attack.name)) return;
		}
		if (attacking)
		{
			attacking = false;
			enabled = false;
			return;
		}
		randAttack = UnityEngine.Random.Range(0, attackArray.Length);
		animation.CrossFade(attackArray[randAttack].name);
		attacking = true;
	}
}
