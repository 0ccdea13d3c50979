/*
 * Sets the pause menu's static fall flag when an object tagged Player enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptFall : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            scriptPauseMenu.fall = true;
        }
    }

    public virtual void Main()
    {
    }
}
