/*
 * Loads the scene whose build index is stored under the PlayerPrefs key "level", which
 * scriptLevelSelect writes before switching scenes, and logs the async progress each frame until
 * loading is done.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;

using UnityEngine;
using Coroutine = UnityEngine.Coroutine;

[Serializable]
public class scriptLoading : MonoBehaviour
{
	public Texture aTexture;
	
	public float x;
	
	public float y;
	
	public scriptLoading()
	{
	}

	public virtual IEnumerator Start()
	{
		int loadedLevel = PlayerPrefs.GetInt("level");
		print(RuntimeServices.op_Addition("LOADING LEVEL ", loadedLevel));
		
		print("Loading...");
		yield return StartCoroutine_Auto(LoadLevelWithProgress(loadedLevel));
		print("Loading complete");
	}

	public virtual IEnumerator LoadLevelWithProgress(int levelToLoad)
	{
		// The saved level number is used directly as a build index, so level 3 loads the scene at
		// index 3.
		AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
		for (;!async.isDone;)
		{
			print(RuntimeServices.op_Addition("%: ", async.progress));
			// Resumes once per frame until the load reports done.
			yield return null;
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}
