/*
 * Shows the stopGUI object while the player stands inside this trigger and hides it when they
 * leave, and plays this object's clip once at the player's position on entry.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptGUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject stopGUI;
    public float volume;
    public scriptGUI()
    {
        
    }

    /// <summary>
    /// Repeats each physics step while the player stays inside.
    /// </summary>
    public void  OnTriggerStay(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Player")
        {
            stopGUI.active = true;
        }
    }

    public void  OnTriggerExit(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Player")
        {
            stopGUI.active = false;
        }
    }

    public void  OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Player")
        {
            UnityEngine.AudioSource.PlayClipAtPoint(this.audio.clip, other.transform.position, volume);
        }
    }
}
