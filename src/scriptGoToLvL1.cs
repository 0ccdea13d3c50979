/*
 * Loads the scene at build index 1 whenever Escape is pressed during a frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class scriptGoToLvL1 : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(1);
		}
	}
	
	public virtual void Main()
	{
	}
}
