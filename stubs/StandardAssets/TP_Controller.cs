// Replacement for the outside third-person controller script, written from scriptPushCube's calls: switchh holds
// the object the player can use, and pressing Action sends it "Use".
using System;
using UnityEngine;

[Serializable]
public class TP_Controller : MonoBehaviour
{
	public GameObject switchh;
	private bool actionHeld;

	public virtual void Update()
	{
		bool action = Input.GetAxis("Action") != 0;
		if (action && !actionHeld && switchh) switchh.SendMessage("Use");
		actionHeld = action;
	}
}
