/*
 * Hides the anyKey object on start and shows it after 3 seconds. Only then does any key press load
 * a main menu scene, chosen by whether MaxLevel is at most 12.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class scriptBack : MonoBehaviour
{
	public object guiAnyKey;
	public bool any = false;

	public virtual void Start()
	{
		guiAnyKey = GameObject.Find("anyKey");
		RuntimeServices.SetProperty(guiAnyKey, "active", false);
		StartCoroutine_Auto(backToMainMenu());
	}

	public virtual void Update()
	{
		if (Input.anyKeyDown && any)
		{
			MonoBehaviour.print("OK");
			if (PlayerPrefs.GetInt("MaxLevel") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else {
				Application.LoadLevel("mainMenu");
			}
		}
	}

	public virtual IEnumerator backToMainMenu()
	{
		// Until this wait ends, any stays false, so early key presses are ignored.
		yield return new WaitForSeconds(3);
		RuntimeServices.SetProperty(guiAnyKey, "active", true);
		any = true;
	}
	public virtual void Main()
	{
	}
}
