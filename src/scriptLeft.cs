/*
 * Keeps i between 0 and 2. While scriptRaycast reports a hit, a left click on an object named
 * "Left" raises i and the left arrow key lowers it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;


[Serializable]
public class scriptLeft : MonoBehaviour
{
	public Transform[] target;

	public int i;

	public scriptLeft()
	{
	}

	public virtual void Update()
	{
		if (scriptRaycast.castedObject != null)
		{
			if (scriptRaycast.castedObject.transform.name == "Left" && Input.GetMouseButtonDown(0))
			{
				print("LEFT");
				i++;
				if (i > 2)
				{
					i = 2;
				}
			}
			// The key is read only while castedObject is non-null.
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				i--;
				if (i < 0)
				{
					i = 0;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
