/*
 * Holds a single level number that is set on the component.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Level : MonoBehaviour
{
	public int level;
	public virtual void Main()
	{
	}
}
