/*
 * Loads the scene named "Level02" asynchronously and logs progress every frame until it finishes.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;

using UnityEngine;
using Coroutine = UnityEngine.Coroutine;

[Serializable]
public class scriptLoadnext : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		// Keeps this object alive across the scene change, so the coroutine can resume and print
		// the completion line.
		DontDestroyOnLoad(this);
		
		print("Loading...");
		yield return StartCoroutine_Auto(LoadLevelWithProgress("Level02"));
		print("Loading complete");
	}

	public virtual IEnumerator LoadLevelWithProgress(string levelToLoad)
	{
		AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
		for (;!async.isDone;)
		{
			print(RuntimeServices.op_Addition("%: ", async.progress));
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
