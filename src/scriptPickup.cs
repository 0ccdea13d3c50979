/*
 * Lets the player pick up this object by pressing Action inside its trigger. It tells the player's
 * scriptAnimator to play "pickup" and destroys this object 0.2 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptPickup : UnityEngine.MonoBehaviour
{
    private bool disable;
    public scriptPickup()
    {
        
    }

    public IEnumerator OnTriggerStay(UnityEngine.Collider other)
    {
        if (other.tag == "Player" && UnityEngine.Input.GetAxis("Action") != 0 && !disable)
        {
            // OnTriggerStay fires every physics step, so this flag stops new pickups from starting
            // during the wait.
            disable = true;
            UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent("scriptAnimator"), "Use", new object[]{"pickup"}, typeof(UnityEngine.MonoBehaviour));
            yield return new UnityEngine.WaitForSeconds(.2f);
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            yield break;
        }
    }
}
