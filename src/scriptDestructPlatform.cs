using System;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Crumbling platform: on first player contact it plays sound, particles and the parent's
/// animation, then after timeBeforeFall drops the blocks, and after timeBeforedestroy removes the
/// whole parent.
/// </summary>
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
        UnityEngine.GameObject ua = default;
        // The triggered flag plus disabling this collider make the sequence run once; a second
        // entry would otherwise schedule Timer again.
        if (!triggered && other.tag == "Player")
        {
            this.audio.Play();
            triggered = true;
            this.collider.enabled = false;
            this.transform.parent.animation.Play();
            UnityEngine.GameObject[] tempEnumerable = particles;
            int tempIndex = 0;
            int tempLength = ((System.Array)tempEnumerable).Length;
            while (tempIndex < tempLength)
            {
                ua = tempEnumerable[tempIndex];
                ua.active = true;
                tempIndex++;
            }
            Invoke("Timer", timeBeforeFall);
        }
    }

    public void  Timer()
    {
        UnityEngine.GameObject ua = default;
        // The parent's collider is turned off first so the player drops with the blocks instead of
        // standing on an invisible floor.
        this.transform.parent.collider.enabled = false;
        UnityEngine.GameObject[] tempEnumerable = blocks;
        int tempIndex = 0;
        int tempLength = ((System.Array)tempEnumerable).Length;
        while (tempIndex < tempLength)
        {
            ua = tempEnumerable[tempIndex];
            // Gravity follows whether this component is enabled, so a disabled script lets the
            // blocks go non-kinematic without falling.
            ua.rigidbody.useGravity = this.enabled;
            ua.collider.enabled = true;
            ua.rigidbody.isKinematic = false;
            tempIndex++;
        }
        Invoke("Destroytimer", timeBeforedestroy);
    }

    public void  Destroytimer()
    {
        UnityEngine.Object.Destroy(this.transform.parent.gameObject);
    }
}
