/*
 * Starts the movie and audio at once, then loads "beforeMainMenu" one second after the audio
 * clip's length; any key skips ahead.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;

using UnityEngine;
using Coroutine = UnityEngine.Coroutine;

[Serializable]
public class scriptLogo1 : MonoBehaviour
{
	public MovieTexture movTexture;
	
	public object width;
	
	public object height;
	
	public scriptLogo1()
	{
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(playIntro());
	}

	public virtual void Update()
	{
		if (Input.anyKey)
		{
			Application.LoadLevel("beforeMainMenu");
		}
	}

	public virtual IEnumerator playIntro()
	{
		renderer.material.mainTexture = movTexture;
		audio.Play();
		movTexture.Play();
		// The wait follows the audio clip, not the movie: a 5 s clip gives a 6 s wait.
		yield return new WaitForSeconds(audio.clip.length + 1);
		Application.LoadLevel("beforeMainMenu");
	}

	public virtual void Main()
	{
	}
}
