/*
 * At start, looks up a child transform named LevelManager; Update and AddScore have empty bodies.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class scriptAddScore : MonoBehaviour
{
	public virtual void Start()
	{
		Transform manager = transform.Find("LevelManager");
	}

	public virtual void Update()
	{
	}

	public virtual void AddScore()
	{
	}
	public virtual void Main()
	{
	}
}
