/*
 * Lets the player push a block along x. Entering the trigger registers this object as the player's
 * TP_Controller.switchh target, and leaving clears it. Use starts a push; while Action is held,
 * Update first slides the player onto snapPosition, then moves the parent each frame until it
 * reaches minXPosition or maxXPosition. Releasing Action or reaching a limit sets the player's
 * animator back to Idle.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptPushCube : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject snapPosition;
    public float pushSpeed;
    public float minXPosition;
    public float maxXPosition;
    private bool pushing;
    private float t;
    private string determineCube;
    private object animator;
    private bool snaped;
    private UnityEngine.GameObject playerGO;
    public UnityEngine.AudioClip dragStone;
    public scriptPushCube()
    {
        this.pushSpeed = .5f;
    }

    public void  Start()
    {
        UnityEngine.GameObject parent = this.transform.parent.gameObject;
        // A trigger on the parent's negative local x side, or at zero, pushes the parent toward
        // +x; one on the positive side pushes it toward -x.
        if (this.gameObject.transform.localPosition.x<=0)
        {
            this.determineCube = "negative";
        }
        else
        {
            this.determineCube = "positive";
        }
    }

    public void  OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag == "Player")
        {
            // TP_Controller and TP_Animator are reached by name, and the player's GameObject is
            // cached for Update.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(other.GetComponent("TP_Controller"), "switchh", this.gameObject);
            this.animator = other.GetComponent("TP_Animator");
            this.playerGO = other.gameObject;
        }
    }

    public void  OnTriggerExit(UnityEngine.Collider other)
    {
        if (other.tag == "Player")
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(other.GetComponent("TP_Controller"), "switchh", null);
        }
    }

    public void  Use()
    {
        this.pushing = true;
        // Each new push snaps the player again, easing in from the start.
        this.snaped = false;
        this.t = 0;
    }

    public void  Update()
    {
        if (pushing)
        {
            if (UnityEngine.Input.GetAxis("Action") != 0)
            {
                if (!snaped)
                {
                    // Use resets t, so each push snaps gradually.
                    this.t += UnityEngine.Time.deltaTime * 6;
                    // Lerp starts from the player's current position each frame, so the player
                    // eases in; at 60 frames a second t grows by about 0.1 per frame and reaches 1
                    // after roughly ten frames.
                    this.playerGO.transform.position = UnityEngine.Vector3.Lerp(this.playerGO.transform.position, this.snapPosition.transform.position, t);
                    this.audio.clip = this.dragStone;
                    this.audio.loop = true;
                    this.audio.Play();
                    if (t>=1)
                    {
                        this.snaped = true;
                    }
                    this.playerGO.transform.rotation = this.snapPosition.transform.rotation;
                }
                else
                {
                    // Movement continues while the parent's world x is still on the allowed side
                    // of the limit, so it can pass the limit by one frame's step, pushSpeed times
                    // deltaTime.
                    if (this.determineCube == "positive" && this.transform.parent.transform.position.x>=this.minXPosition)
                    {
                        this.transform.parent.transform.Translate(-UnityEngine.Time.deltaTime * this.pushSpeed, 0, 0);
                    }
                    else if (this.determineCube == "negative" && this.transform.parent.transform.position.x<=this.maxXPosition)
                    {
                        this.transform.parent.transform.Translate(UnityEngine.Time.deltaTime * this.pushSpeed, 0, 0);
                    }
                    else
                    {
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.animator, "State", CharacterState.Idle);
                        this.pushing = false;
                        this.audio.Stop();
                        // At a limit switchh is cleared as well, whereas releasing Action below
                        // leaves it set.
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.playerGO.GetComponent("TP_Controller"), "switchh", null);
                    }
                    // The player is pinned to snapPosition on every pushing frame.
                    this.playerGO.transform.position = this.snapPosition.transform.position;
                }
            }
            else
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.animator, "State", CharacterState.Idle);
                this.pushing = false;
                this.audio.Stop();
            }
        }
    }
}
