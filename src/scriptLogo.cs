/*
 * Plays a logo intro. After 6 s it puts the movie on this object's material and plays it with the
 * audio, then after 7 more seconds it loads "beforeMainMenu". Any key skips straight to that
 * scene.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;

using UnityEngine;
using Coroutine = UnityEngine.Coroutine;

[Serializable]
public class scriptLogo : MonoBehaviour
{
	public MovieTexture movTexture;
	
	public object width;
	
	public object height;
	
	public scriptLogo()
	{
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(playIntro());
	}

	public virtual void Update()
	{
		// Holding any key, including during the first 6 s before the movie starts, leaves the
		// intro at once.
		if (Input.anyKey)
		{
			Application.LoadLevel("beforeMainMenu");
		}
	}

	public virtual IEnumerator playIntro()
	{
		yield return new WaitForSeconds(6);
		renderer.material.mainTexture = movTexture;
		audio.Play();
		movTexture.Play();
		yield return new WaitForSeconds(7);
		print("next scene");
		Application.LoadLevel("beforeMainMenu");
	}

	public virtual void Main()
	{
	}
}
