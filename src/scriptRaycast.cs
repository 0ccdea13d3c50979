/*
 * Runs the main camera controls and the mouse cursor during play. Each frame Update changes the
 * offsets of the camera's SmoothFollow2D from the scroll wheel, middle button and arrow keys. It
 * then casts a ray from the mouse and records any hovered Interactable in the static castedObject,
 * which scriptLever reads. A left click on a non-interactable surface makes the player's
 * scriptAttack shoot at the hit point, with a one-second cooldown cleared by Wait. OnGUI draws the
 * cursor texture that Update chose.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class scriptRaycast : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Static, so every script sees the object hovered last; it is null when nothing interactable
    /// is under the cursor.
    /// </summary>
    [NonSerialized]
    public static UnityEngine.GameObject castedObject;
    /// <summary>
    /// Checked before any shot; this script only reads it.
    /// </summary>
    [NonSerialized]
    public static bool inMenu;
    public UnityEngine.Texture cursorInteractable;
    public UnityEngine.Texture cursorNormal;
    public UnityEngine.Texture cursorAttack;
    public object player;
    public UnityEngine.Camera Kamera;
    public object camera2;
    public object ray;
    /// <summary>
    /// True when a shot is allowed; it is set false after a shot and back to true one second later
    /// by Wait.
    /// </summary>
    private bool waitforAttack;
    /// <summary>
    /// One of "Normal", "Attack" or "Interactable"; OnGUI draws nothing for any other value.
    /// </summary>
    private string cursor;
    public object controller;
    public scriptRaycast()
    {
        this.waitforAttack = true;
        this.cursor = "Normal";
    }

    public void  Start()
    {
        this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.camera2 = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponent("SmoothFollow2D");
        this.Kamera = UnityEngine.Camera.main;
        // Holds the player's CharacterController, fetched through run-time lookups because player
        // is typed as object.
        this.controller = UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.player, "transform"), "GetComponent", new object[]{typeof(UnityEngine.CharacterController)}, typeof(UnityEngine.MonoBehaviour));
    }

    public void  Update()
    {
        // Scrolling down zooms out by 2 on both offsets while distanceY is at most 12 and
        // distanceZ at least -13; from 10 and -10 this gives 12/-12, then 14/-14, and stops there.
        if (!(UnityEngine.Input.GetAxis("Mouse ScrollWheel") >= 0) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceY"), 12)) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), -13)))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceY"), 2));
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), 2));
        }
        // Scrolling up zooms back in by 2 while either offset is still past 10 or -10, so from
        // 14/-14 it steps to 12/-12 and stops at 10/-10.
        if (!(UnityEngine.Input.GetAxis("Mouse ScrollWheel") <= 0) && (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceY"), 10)) || !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), -10))))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceY"), 2));
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), 2));
        }
        if (UnityEngine.Input.GetMouseButtonDown(2))
        {
            // The middle button restores the default offsets 10, 0 and -10.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", 10);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", 0);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", -10);
        }
        // Holding Up moves distanceZ toward zero by 1 per frame while it is at most -5, so it
        // stops at -4; releasing the key restores the defaults.
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), -5)))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), 1));
        }
        else
        {
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.UpArrow))
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", 10);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", 0);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", -10);
            }
        }
        // Right raises distanceX by 1 per frame up to 10, Left lowers it down to -9, and Down
        // lowers distanceZ down to -16; each release restores the default offsets.
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceX"), 9)))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceX"), 1));
        }
        else
        {
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightArrow))
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", 10);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", 0);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", -10);
            }
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceX"), -9)))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceX"), 1));
        }
        else
        {
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftArrow))
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", 10);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", 0);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", -10);
            }
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), -15)))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.camera2, "distanceZ"), 1));
        }
        else
        {
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.DownArrow))
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceY", 10);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceX", 0);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.camera2, "distanceZ", -10);
            }
        }
        // The system cursor is hidden every frame because OnGUI draws its own.
        UnityEngine.Screen.showCursor = false;
        this.ray = this.Kamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
        UnityEngine.MonoBehaviour.print("CLICK");
        // Hits beyond 100 units are ignored, and nothing here reacts unless Time.timeScale is
        // exactly 1.
        if (UnityEngine.Physics.Raycast((UnityEngine.Ray)this.ray, out hit, 100) && UnityEngine.Time.timeScale == 1)
        {
            UnityEngine.MonoBehaviour.print(this.waitforAttack);
            // Enemy sets the Attack cursor; the Interactable test below is separate, so an Enemy
            // hit still reaches the click branch.
            if (hit.transform.tag == "Enemy")
            {
                this.cursor = "Attack";
            }
            if (hit.transform.tag == "Interactable")
            {
                scriptRaycast.castedObject = hit.transform.gameObject;
                // On layer 8 the cursor shows Interactable, otherwise Attack; castedObject is set
                // either way.
                if (hit.transform.gameObject.layer == 8)
                {
                    UnityEngine.MonoBehaviour.print("X2");
                    this.cursor = "Interactable";
                }
                else
                {
                    UnityEngine.MonoBehaviour.print("X1");
                    this.cursor = "Attack";
                }
            }
            else
            {
                // castedObject still holds last frame's value here, so a click just after leaving
                // an Interactable does not shoot until a frame over a non-Enemy surface or empty
                // space clears it.
                if (UnityEngine.Input.GetMouseButtonDown(0) && hit.transform.tag != "Interactable" && !scriptRaycast.castedObject && !scriptRaycast.inMenu && this.waitforAttack)
                {
                    UnityEngine.MonoBehaviour.print("X3");
                    UnityEngine.MonoBehaviour.print(("CO: " + scriptRaycast.castedObject));
                    scriptRaycast.castedObject = null;
                    // The player must exist and no menu may be open; the shot aims at the world
                    // point under the cursor.
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(this.player) && !scriptRaycast.inMenu)
                    {
                        UnityEngine.MonoBehaviour.print("X4");
                        UnityScript.Lang.UnityRuntimeServices.Invoke(this.player, "SetActiveRecursively", new object[]{true}, typeof(UnityEngine.MonoBehaviour));
                        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent("scriptAttack"), "Shoot", new object[]{hit.point, true}, typeof(UnityEngine.MonoBehaviour));
                        this.waitforAttack = false;
                    }
                    // Wait is scheduled whenever the click branch runs, even if no shot was fired.
                    Invoke("Wait", 1f);
                }
                else
                {
                    // Hovering an Enemy keeps the Attack cursor; anything else resets the cursor
                    // to Normal and drops castedObject.
                    if (hit.transform.tag != "Enemy")
                    {
                        UnityEngine.MonoBehaviour.print("X5");
                        scriptRaycast.castedObject = null;
                        this.cursor = "Normal";
                    }
                }
            }
        }
        else
        {
            UnityEngine.MonoBehaviour.print("X6");
            // A miss, or any frame where timeScale is not 1, clears castedObject but leaves the
            // cursor as it was.
            scriptRaycast.castedObject = null;
        }
    }

    public void  OnGUI()
    {
        UnityEngine.GUI.depth = 0;
        if (this.cursor == "Interactable")
        {
            UnityEngine.Vector3 pos = UnityEngine.Input.mousePosition;
            // GUI coordinates grow downward while mouse coordinates grow upward, so y is flipped:
            // on a 600-pixel-high screen a mouse y of 100 puts the texture's top-left corner at
            // 500.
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
    /// Called by Invoke one second after a click to allow the next shot.
    /// </summary>
    public void  Wait()
    {
        this.waitforAttack = true;
    }
}
