/*
 * Plays this object's AudioSource once at start; the static playerJump flag starts false and
 * nothing here changes it.
 */
using UnityEngine;

[System.Serializable]
public class scriptSound : MonoBehaviour
{
	public float volume;
	[System.NonSerialized]
	public static bool playerJump;

	static scriptSound()
	{
		playerJump = false;
	}

	public scriptSound()
	{
	}

	public virtual void Start()
	{
		audio.Play();
	}

	public virtual void Update()
	{
	}
}
