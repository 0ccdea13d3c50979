/*
 * Moves this object smoothly toward one of the target transforms plus a fixed offset, for a
 * level-select view. Update changes the index i from keys or from clicks on objects named Left and
 * Right, and FixedUpdate eases the position toward the chosen target. Clicking Back, or pressing W
 * at index 0, loads a main menu scene chosen by the MaxLevel preference.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class SmoothFollowLevelselect : MonoBehaviour
{
	public Transform[] target;
	public float smoothTime = 0.3f;
	public float distanceX;
	public float distanceY;
	public float distanceZ;
	public int i;
	private Transform thisTransform;
	private Vector3 velocity;
	private Vector3 tempVector;

	public virtual void Start()
	{
		thisTransform = transform;
	}

	public virtual void FixedUpdate()
	{
		tempVector = thisTransform.position;
		// Each axis is damped separately with its own velocity component, and the position is
		// written back before the next axis reads it.
		tempVector.x = Mathf.SmoothDamp(thisTransform.position.x, target[i].position.x + distanceX, ref velocity.x, smoothTime);
		thisTransform.position = tempVector;
		tempVector = thisTransform.position;
		tempVector.y = Mathf.SmoothDamp(thisTransform.position.y, target[i].position.y + distanceY, ref velocity.y, smoothTime);
		thisTransform.position = tempVector;
		tempVector = thisTransform.position;
		tempVector.z = Mathf.SmoothDamp(thisTransform.position.z, target[i].position.z + distanceZ, ref velocity.z, smoothTime);
		thisTransform.position = tempVector;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || ((scriptRaycast1.castedObject != null) && (scriptRaycast1.castedObject.transform as Transform).name == "Left" && Input.GetMouseButtonDown(0)))
		{
			i++;
			// i is clamped to 0 and 1, so only the first two targets are ever followed.
			if (i > 1) i = 1;
		}

		if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || ((scriptRaycast1.castedObject != null) && (scriptRaycast1.castedObject.transform as Transform).name == "Right" && Input.GetMouseButtonDown(0)))
		{
			i--;
			if (i < 0) i = 0;
		}

		if (scriptRaycast1.castedObject != null && (scriptRaycast1.castedObject.transform as Transform).name == "Back" && Input.GetMouseButtonDown(0))
		{
			// GetInt returns 0 when MaxLevel was never saved, which picks MainMenu2.
			if (PlayerPrefs.GetInt("MaxLevel") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else {
				Application.LoadLevel("mainMenu");
			}
		}

		if (i == 0 && Input.GetKeyDown(KeyCode.W))
		{
			if (PlayerPrefs.GetInt("MaxLevel") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else {
				Application.LoadLevel("mainMenu");
			}
		}

	}
	public virtual void Main()
	{
	}
}
