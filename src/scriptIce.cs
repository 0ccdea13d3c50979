/*
 * Makes a zone slippery: while the player is inside, their CharacterMotor acceleration is set to
 * 2.5 on the ground and in the air, and on leaving it is set to 30 and 20.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptIce : UnityEngine.MonoBehaviour
{
    public scriptIce()
    {
        
    }

    public void  OnTriggerStay(UnityEngine.Collider other)
    {
        if (other.tag == "Player")
        {
            // The methods are looked up by name at run time, so the player's CharacterMotor must
            // expose SetGroundAcceleration and SetAirAcceleration.
            UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent("CharacterMotor"), "SetGroundAcceleration", new object[]{2.5f}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent("CharacterMotor"), "SetAirAcceleration", new object[]{2.5f}, typeof(UnityEngine.MonoBehaviour));
        }
    }

    public void  OnTriggerExit(UnityEngine.Collider other)
    {
        if (other.tag == "Player")
        {
            // Exit writes these fixed values rather than whatever the motor had before entry.
            UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent("CharacterMotor"), "SetGroundAcceleration", new object[]{30}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent("CharacterMotor"), "SetAirAcceleration", new object[]{20}, typeof(UnityEngine.MonoBehaviour));
        }
    }
}
