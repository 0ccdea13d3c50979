/*
 * Pressing F1 loads the scene whose build index follows the current one.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class scriptLoadnextLVL : MonoBehaviour
{
	public object curLevel;
	
	public scriptLoadnextLVL()
	{
	}

	public virtual void Start()
	{
		curLevel = Application.loadedLevel;
		// Computed once at start: in scene 4, curLevel becomes 5, even if F1 is pressed much
		// later.
		curLevel = RuntimeServices.InvokeBinaryOperator("op_Addition", curLevel, 1);
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.F1))
		{
			UnityRuntimeServices.Invoke(typeof(Application), "LoadLevel", new object[]{curLevel}, typeof(MonoBehaviour));
		}
	}

	public virtual void Main()
	{
	}
}
