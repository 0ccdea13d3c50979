/*
 * Loads the beforeMainMenu scene whenever Escape is pressed.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class scriptBackToBeforeMainMenu : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("beforeMainMenu");
		}
	}
	public virtual void Main()
	{
	}
}
