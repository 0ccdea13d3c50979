/*
 * Drives an animated obstacle whose clip starts after delayTime seconds and plays at
 * animationSpeed. Between EventDown and EventUp it counts as down. If the player enters its
 * trigger during that window, the player loses control and is parented to this object. After a
 * delay tied to the clip length, the animation stops and scriptPauseMenu.fall is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptPressurePuzzle : UnityEngine.MonoBehaviour
{
    public float animationSpeed;
    public float delayTime;
    public UnityEngine.GameObject particle;
    private UnityEngine.Vector3 temp;
    private bool down;
    public object player;
    public scriptPressurePuzzle()
    {
        this.animationSpeed = 1f;
    }

    public void  Start()
    {
        // Speed is set on the state of the default clip, so a value of 2 plays it twice as fast.
        this.transform.animation[this.animation.clip.name].speed = animationSpeed;
        Invoke("Delay", delayTime);
        this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
    }

    public void  Delay()
    {
        this.animation.Play();
    }

    public void  InstanciateParticle()
    {
        if (particle)
        {
            this.temp = this.transform.position;
            // Particles spawn 1.2 units below this object's pivot.
            this.temp.y = this.temp.y - 1.2f;
            UnityEngine.Object.Instantiate(particle, this.temp, UnityEngine.Quaternion.identity);
        }
    }

    public IEnumerator OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.transform.tag == "Player" && down)
        {
            // player is an object found by tag in Start, so its CharacterController and
            // CharacterMotor are reached through run-time lookups; both are switched off before
            // the player is parented.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(player, "transform"), "GetComponent", new object[]{typeof(UnityEngine.CharacterController)}), "enabled", false);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(player, "transform"), "GetComponent", new object[]{"CharacterMotor"}), "canControl", false);
            other.transform.parent = this.transform;
            // With a 5-second clip this waits 1 second.
            yield return new UnityEngine.WaitForSeconds(this.animation.clip.length / 2 - 1.5f);
            this.animation.Stop();
            yield return new UnityEngine.WaitForSeconds(.3f);
            scriptPauseMenu.fall = true;
        }
        else
        {
            yield break;
        }
    }

    public void  EventDown()
    {
        down = true;
    }

    public void  EventUp()
    {
        this.audio.Play();
        down = false;
    }
}
