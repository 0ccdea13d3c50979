using System;
using UnityEngine;

/// <summary>
/// An enemy's attacks. EnemyAI enables it while the player is within reach; while enabled it plays a random clip of
/// attackArray whenever none of them is playing. EnemyAI and scriptSword read attackArray and randAttack.
/// </summary>
[Serializable]
public class scriptEnemyAttack : MonoBehaviour
{
	public AnimationClip[] attackArray;
	public int randAttack;

	public virtual void Update()
	{
		foreach (AnimationClip attack in attackArray)
		{
			if (animation.IsPlaying(attack.name)) return;
		}
		randAttack = UnityEngine.Random.Range(0, attackArray.Length);
		animation.CrossFade(attackArray[randAttack].name);
	}
}
