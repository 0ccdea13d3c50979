/*
 * Provides the same ray-cast cursor and click-to-shoot handling as scriptRaycast, but without
 * camera controls and with its own static castedObject and inMenu. A hovered Interactable on layer
 * 8 gets the Attack cursor and any other Interactable gets the Interactable cursor. Any other hit
 * that does not shoot resets the cursor to Normal.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptRaycast1 : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static UnityEngine.GameObject castedObject;
    [NonSerialized]
    public static bool inMenu;
    public UnityEngine.Texture cursorInteractable;
    public UnityEngine.Texture cursorNormal;
    public UnityEngine.Texture cursorAttack;
    public object player;
    public UnityEngine.Camera Kamera;
    public object camera2;
    public object ray;
    private bool waitforAttack;
    private string cursor;
    public object controller;
    public scriptRaycast1()
    {
        this.waitforAttack = true;
        this.cursor = "Normal";
    }

    public void  Start()
    {
        // Start looks up SmoothFollowLevelselect rather than SmoothFollow2D, and does not assign
        // player.
        this.camera2 = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent("SmoothFollowLevelselect");
        this.Kamera = UnityEngine.Camera.main;
    }

    public void  Update()
    {
        UnityEngine.Screen.showCursor = false;
        this.ray = this.Kamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
        UnityEngine.MonoBehaviour.print("CLICK");
        // Only hits within 100 units count, and only while Time.timeScale is 1.
        if (UnityEngine.Physics.Raycast((UnityEngine.Ray)this.ray, out hit, 100) && UnityEngine.Time.timeScale == 1)
        {
            UnityEngine.MonoBehaviour.print(this.waitforAttack);
            if (hit.transform.tag == "Interactable")
            {
                scriptRaycast1.castedObject = hit.transform.gameObject;
                if (hit.transform.gameObject.layer == 8)
                {
                    this.cursor = "Attack";
                }
                else
                {
                    this.cursor = "Interactable";
                }
            }
            else
            {
                // Because castedObject keeps last frame's value, the first click after leaving an
                // Interactable falls to the else branch and only clears it.
                if (UnityEngine.Input.GetMouseButtonDown(0) && hit.transform.tag != "Interactable" && !scriptRaycast1.castedObject && !scriptRaycast1.inMenu && this.waitforAttack)
                {
                    scriptRaycast1.castedObject = null;
                    // The shot needs player to be set, which Start does not do here; without it
                    // the click only schedules Wait.
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(this.player) && !scriptRaycast1.inMenu)
                    {
                        UnityScript.Lang.UnityRuntimeServices.Invoke(this.player, "SetActiveRecursively", new object[]{true}, typeof(UnityEngine.MonoBehaviour));
                        // Shoot is looked up by name on the Player-tagged object's scriptAttack
                        // and aims at the hit point.
                        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent("scriptAttack"), "Shoot", new object[]{hit.point, true}, typeof(UnityEngine.MonoBehaviour));
                        this.waitforAttack = false;
                    }
                    Invoke("Wait", 1f);
                }
                else
                {
                    // Unlike scriptRaycast there is no Enemy case, so every non-interactable hit
                    // without a shot resets the cursor.
                    scriptRaycast1.castedObject = null;
                    this.cursor = "Normal";
                }
            }
        }
        else
        {
            // A miss, or a frame where timeScale is not 1, clears castedObject and keeps the
            // current cursor.
            scriptRaycast1.castedObject = null;
        }
    }

    public void  OnGUI()
    {
        UnityEngine.GUI.depth = 0;
        if (this.cursor == "Interactable")
        {
            UnityEngine.Vector3 pos = UnityEngine.Input.mousePosition;
            // y is flipped from mouse space to GUI space, which counts down from the top.
            UnityEngine.Rect cursorIntPosition = new UnityEngine.Rect(pos.x, UnityEngine.Screen.height - pos.y, this.cursorInteractable.width, this.cursorInteractable.height);
            UnityEngine.GUI.Label(cursorIntPosition, this.cursorInteractable);
        }
        else
        {
            if (this.cursor == "Attack")
            {
                UnityEngine.Vector3 pos2 = UnityEngine.Input.mousePosition;
                UnityEngine.Rect cursorIntPosition2 = new UnityEngine.Rect(pos2.x, UnityEngine.Screen.height - pos2.y, this.cursorAttack.width, this.cursorAttack.height);
                UnityEngine.GUI.Label(cursorIntPosition2, this.cursorAttack);
            }
            else
            {
                if (this.cursor == "Normal")
                {
                    UnityEngine.Vector3 pos3 = UnityEngine.Input.mousePosition;
                    UnityEngine.Rect cursorIntPosition3 = new UnityEngine.Rect(pos3.x, UnityEngine.Screen.height - pos3.y, this.cursorNormal.width, this.cursorNormal.height);
                    UnityEngine.GUI.Label(cursorIntPosition3, this.cursorNormal);
                }
            }
        }
    }

    /// <summary>
    /// Allows a shot again one second after the click branch runs.
    /// </summary>
    public void  Wait()
    {
        this.waitforAttack = true;
    }
}
