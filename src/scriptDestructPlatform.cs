/*
 * Makes a platform collapse once after the player first touches its trigger. It plays a sound, the
 * parent's animation and the particle effects, then after timeBeforeFall seconds hands the blocks
 * to physics, and after timeBeforedestroy more seconds removes the parent object. Each stage is
 * chained through Invoke, so with the defaults the parent is gone about 11 seconds after the
 * touch.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptDestructPlatform : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] particles;
    public UnityEngine.GameObject[] blocks;
    private bool triggered;
    private int t;
    public float timeBeforeFall;
    public float timeBeforedestroy;
    public float volume;
    public float timeFall;
    public scriptDestructPlatform()
    {
        timeBeforeFall = 1;
        timeBeforedestroy = 10;
        timeFall = 1;
    }

    public void  Start()
    {
        timeFall = timeBeforeFall;
    }

    public void  OnTriggerEnter(UnityEngine.Collider other)
    {
        if (!triggered && other.tag == "Player")
        {
            this.audio.Play();
            triggered = true;
            // Turning off its own collider, together with the triggered flag, keeps later contacts
            // from restarting the sequence.
            this.collider.enabled = false;
            this.transform.parent.animation.Play();
            foreach (UnityEngine.GameObject particle in particles)
            {
                particle.active = true;
            }
            Invoke("Timer", timeBeforeFall);
        }
    }

    public void  Timer()
    {
        this.transform.parent.collider.enabled = false;
        foreach (UnityEngine.GameObject block in blocks)
        {
            block.rigidbody.useGravity = this.enabled;
            block.collider.enabled = true;
            block.rigidbody.isKinematic = false;
        }
        Invoke("Destroytimer", timeBeforedestroy);
    }

    public void  Destroytimer()
    {
        UnityEngine.Object.Destroy(this.transform.parent.gameObject);
    }
}
