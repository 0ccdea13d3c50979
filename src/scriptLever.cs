/*
 * Implements a lever the player pulls by clicking it while standing in its trigger and while
 * scriptRaycast reports the cursor on it. Pulling plays its animation and sound, turns off its
 * collider so it works once, and calls Use on a component of someObject. It can also point the
 * main camera's SmoothFollow2D at someOBJAnimation for timeToReset seconds, then return the camera
 * to its previous target and restore the follow speed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptLever : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject someObject;
    public UnityEngine.GameObject someOBJAnimation;
    public float timeToReset;
    public float timeOfCameraMovement;
    private SmoothFollow2D cameraScript;
    private object tempPlayer;
    private UnityEngine.GameObject cameraa;
    private bool click;
    private bool clickInStep;
    public scriptLever()
    {
        timeToReset = 5;
        timeOfCameraMovement = 1;
    }

    public void  Start()
    {
        this.cameraScript = (SmoothFollow2D)UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent("SmoothFollow2D");
        this.cameraa = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").gameObject;
    }

    public void  Update()
    {
        // A click is kept for the next physics step, which may come some frames later.
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            this.click = true;
        }
    }

    public void  FixedUpdate()
    {
        this.clickInStep = this.click;
        this.click = false;
    }

    public void  OnTriggerStay(UnityEngine.Collider other)
    {
        // Needs the player in range, the cursor raycast resting on this lever, and a click since
        // the last physics step.
        if (other.tag == "Player" && scriptRaycast.castedObject == this.gameObject && this.clickInStep)
        {
            Use();
        }
    }

    public void  Use()
    {
        this.animation.Play();
        this.audio.Play();
        this.transform.collider.enabled = false;
        if (someObject)
        {
            // The component is found by name as "script" plus the object's name, so an object
            // named Door needs a scriptDoor component with a Use method.
            UnityScript.Lang.UnityRuntimeServices.Invoke(someObject.GetComponent("script" + someObject.name), "Use", new object[0], typeof(UnityEngine.MonoBehaviour));
        }
        if (someOBJAnimation)
        {
            // The old target is saved so that ResetCamera can give the camera back to it
            // afterwards.
            this.tempPlayer = this.cameraScript.target;
            this.cameraScript.smoothTime = timeOfCameraMovement;
            this.cameraScript.target = someOBJAnimation.transform;
            someOBJAnimation.animation.Play();
            Invoke("ResetCamera", timeToReset);
        }
    }

    public void  ResetCamera()
    {
        object previousTarget = this.tempPlayer;
        if (!(previousTarget is UnityEngine.Transform))
        {
            // tempPlayer is stored as object, so it is coerced to Transform before it is assigned.
            previousTarget = Boo.Lang.Runtime.RuntimeServices.Coerce(previousTarget, typeof(UnityEngine.Transform));
        }
        this.cameraScript.target = ((UnityEngine.Transform)previousTarget);
        Invoke("ResetSpeed", timeOfCameraMovement);
    }

    public void  ResetSpeed()
    {
        this.cameraScript.smoothTime = .5f;
    }
}
