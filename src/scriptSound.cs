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
		return;
	}

	public scriptSound()
	{
		return;
	}

	public virtual void Start()
	{
		audio.Play();
		return;
	}

	public virtual void Update()
	{
		return;
	}
}
