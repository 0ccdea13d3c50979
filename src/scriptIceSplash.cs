/*
 * When the player enters this trigger, plays this object's clip at the player's position at the
 * given volume and starts the parent's animation.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptIceSplash : UnityEngine.MonoBehaviour
{
    public float volume;
    public scriptIceSplash()
    {
        
    }

    public void  OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag == "Player")
        {
            UnityEngine.AudioSource.PlayClipAtPoint(this.audio.clip, other.transform.position, volume);
            this.transform.parent.animation.Play();
        }
    }
}
