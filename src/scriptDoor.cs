/*
 * Ends a level when the player, holding the key, left-clicks the door from under 8 units away. It
 * freezes the player and pause menu, turns on grayscale and vignette effects on the main camera,
 * and reveals the end-of-level GUI. Update detects the click and starts addScore once. addScore
 * turns the level manager's remaining seconds into a score multiplier, scales the score, reports
 * it to the level manager's HighScore and starts ShowGUI. ShowScore fills in the score, time bonus
 * and final score text, and ShowGUI awards one to three stars, keeping the best star count per
 * level in PlayerPrefs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptDoor : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the loaded level's build index plus one, kept boxed.
    /// </summary>
    public object loadedLevel;
    [NonSerialized]
    public static bool hasKey;
    public object player;
    public object playerAttack;
    public object playerMov;
    public object pauseMenu;
    public object cam;
    /// <summary>
    /// Score multiplier: addScore adds 0.05 per remaining second or subtracts 0.05 per second over,
    /// so 7 seconds left gives 1.35.
    /// </summary>
    public float bonus = 1;
    public object grayscale;
    public object vignette;
    /// <summary>
    /// Starts at 1 and rises once per addScore loop step; it only feeds log output.
    /// </summary>
    private object j;
    public object levelmanager;
    private float totalscore;
    /// <summary>
    /// Holds the level manager's remaining seconds when the door opens and is counted down to zero
    /// by addScore. It is then reused for the bonus as a signed whole percent, which ShowScore
    /// prints.
    /// </summary>
    private object restSec;
    /// <summary>
    /// Guards addScore so the score is multiplied only once, even if the door condition holds
    /// again.
    /// </summary>
    private bool once = true;
    public object curentLevel;
    /// <summary>
    /// Incremented when the door opens and saved as the next level; ShowGUI decrements it again so
    /// the star key names the level just finished.
    /// </summary>
    public int level;
    private int lastLvl = 1;
    private int nextLevel;
    [NonSerialized]
    public static bool newHighscore;
    private object distance;
    private bool skip;
    /// <summary>
    /// Score thresholds: at least oneStar but under doubleStar earns one star, under tripleStar
    /// earns two, and tripleStar or more earns three.
    /// </summary>
    public int oneStar;
    public int doubleStar;
    public int tripleStar;
    public object cam2;
    public Transform endLevelGUI;
    private bool showgui;
    /// <summary>
    /// Set by whichever ShowGUI branch runs, so the later branches are skipped and a score earns
    /// just one star count.
    /// </summary>
    private bool end;
    private bool showStars;

    public virtual void Start()
    {
        // Each Find below must succeed, because a missing object makes the chained transform
        // access throw.
        j = 1;
        endLevelGUI = GameObject.Find("prefabEndLevelGUI").transform;
        scriptDoor.newHighscore = false;
        levelmanager = GameObject.Find("prefabLevelManager").transform.GetComponent("scriptLevelManager");
        player = GameObject.FindGameObjectWithTag("Player");
        pauseMenu = GameObject.Find("prefabPauseMenu");
        playerAttack = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("scriptAttack");
        playerMov = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("CharacterMotor");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // cam2 is the Camera component of the CameraGUI object, handed to the main camera's
        // raycast script when the door opens.
        cam2 = GameObject.FindGameObjectWithTag("CameraGUI").camera;
        loadedLevel = Application.loadedLevel;
        loadedLevel = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", loadedLevel, 1);
    }

    public virtual void Update()
    {
        // Refreshed every frame and compared against 8 units when the door is clicked.
        distance = Vector3.Distance(transform.position, (Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(player, "transform"), "position"));
        if (Input.GetKeyDown(KeyCode.H))
        {
            // H deletes the stored high score for this scene, whose key is the scene name followed
            // by highscore.
            PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(Application.loadedLevelName, "highscore"));
        }

        if (showgui)
        {
            // While showgui is true, a new ShowScore coroutine starts each frame.
            StartCoroutine_Auto(ShowScore());
        }

        if (scriptRaycast.castedObject != null)
        {
            print(RuntimeServices.op_Addition("CASTED OBJECT: ", scriptRaycast.castedObject.transform.name));
        }

        // The door opens only when the raycast hits an object named prefabDoor, the portal script
        // reports the key, the left button was pressed this frame and the player is under 8 units
        // away.
        if (scriptRaycast.castedObject != null && scriptRaycast.castedObject.transform.name == "prefabDoor" && scriptPortal.hasKey && Input.GetMouseButtonDown(0) && Boo.Lang.Runtime.RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", distance, 8)))
        {
            RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[] { "scriptRaycast" }), "Kamera", cam2);
            level++;
            print("DOOR");
            PlayerPrefs.SetInt("level", level);
            // Enumerating a Transform yields its direct children, so each immediate child of the
            // GUI object is activated.
            System.Collections.IEnumerator guiChildren = UnityRuntimeServices.GetEnumerator(endLevelGUI.transform.FindChild("GUI"));
            while (guiChildren.MoveNext())
            {
                object o = guiChildren.Current;
                RuntimeServices.SetProperty(o, "active", true);
                UnityRuntimeServices.Update(guiChildren, o);
            }

            showgui = true;
            print(RuntimeServices.op_Addition("nextLEVEL: ", level));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetComponent", new object[] { "scriptAttack" }), "enabled", false);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetComponent", new object[] { "scriptAttack" }), "enabled", false);
            RuntimeServices.SetProperty(levelmanager, "showScore", false);
            RuntimeServices.SetProperty(levelmanager, "showTime", false);
            // The following steps disable player control, movement, the pause menu and this door's
            // collider, and flag the game as in a menu.
            scriptLevelManager.notInMenu = true;
            scriptPauseMenu.checkpoint = false;
            RuntimeServices.SetProperty(pauseMenu, "active", false);
            UnityRuntimeServices.Invoke(player, "SetActiveRecursively", new object[] { false }, typeof(MonoBehaviour));
            scriptRaycast.inMenu = true;
            RuntimeServices.SetProperty(playerMov, "enabled", false);
            transform.collider.enabled = false;
            // Grayscale and a strong vignette (intensity 5, blur 2) are enabled on the main camera
            // behind the results.
            grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[] { "GrayscaleEffect" }, typeof(MonoBehaviour));
            vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[] { "Vignetting" }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(grayscale, "enabled", true);
            RuntimeServices.SetProperty(vignette, "enabled", true);
            RuntimeServices.SetProperty(vignette, "intensity", 5);
            RuntimeServices.SetProperty(vignette, "blur", 2);
            // Score and remaining seconds are copied here, before addScore starts, because
            // addScore works on these fields rather than reading the level manager.
            totalscore = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(levelmanager, "score"));
            restSec = UnityRuntimeServices.GetProperty(levelmanager, "restSeconds");
            if (once)
            {
                StartCoroutine_Auto(addScore());
                once = false;
            }
        }
    }

    public virtual System.Collections.IEnumerator ShowScore()
    {
        // The raw score shows at once, the time bonus one second later, and the final score after
        // another second.
        endLevelGUI.transform.FindChild("Score").active = true;
        endLevelGUI.transform.FindChild("ScoreNumber").active = true;
        RuntimeServices.SetProperty(endLevelGUI.transform.FindChild("ScoreNumber").transform.GetComponent("TextMesh"), "text", RuntimeServices.InvokeBinaryOperator("op_Addition", string.Empty, UnityRuntimeServices.GetProperty(levelmanager, "score")));
        yield return new WaitForSeconds(1);
        // restSec already holds the signed percent here. addScore finishes all its loops before
        // its only yield, in the frame the door opened, so 7 seconds left shows +35%.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(levelmanager, "restSeconds"), 0)))
        {
            endLevelGUI.transform.FindChild("TimeBonus").active = true;
            endLevelGUI.transform.FindChild("TimeBonusNumber").active = true;
            RuntimeServices.SetProperty(endLevelGUI.transform.FindChild("TimeBonusNumber").transform.GetComponent("TextMesh"), "text", RuntimeServices.op_Addition(RuntimeServices.op_Addition("+", Mathf.RoundToInt(RuntimeServices.UnboxSingle(restSec))), "%"));
        }

        if (Boo.Lang.Runtime.RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(levelmanager, "restSeconds"), 0)))
        {
            endLevelGUI.transform.FindChild("TimeBonus").active = true;
            endLevelGUI.transform.FindChild("TimeBonusNumber").active = true;
            // For negative remaining seconds restSec is the negative percent, e.g. bonus 0.80 gives
            // restSec -20 and the text "-20%".
            RuntimeServices.SetProperty(endLevelGUI.transform.FindChild("TimeBonusNumber").transform.GetComponent("TextMesh"), "text", RuntimeServices.op_Addition(RuntimeServices.op_Addition("-", -Mathf.RoundToInt(RuntimeServices.UnboxSingle(restSec))), "%"));
        }

        yield return new WaitForSeconds(1);
        endLevelGUI.transform.FindChild("FinalScore").active = true;
        endLevelGUI.transform.FindChild("FinalScoreNumber").active = true;
        // The final score is the scaled total rounded to a whole number, e.g. 1000 with bonus 1.35
        // shows 1350.
        RuntimeServices.SetProperty(endLevelGUI.transform.FindChild("FinalScoreNumber").transform.GetComponent("TextMesh"), "text", RuntimeServices.op_Addition(string.Empty, Mathf.RoundToInt(totalscore)));
        showStars = true;
    }

    public virtual System.Collections.IEnumerator ShowGUI()
    {
        // Waits three seconds so the stars follow the score lines; a score below oneStar awards
        // none.
        yield return new WaitForSeconds(3);
            if (!(totalscore < oneStar) && !(totalscore >= doubleStar) && !end)
            {
                endLevelGUI.transform.FindChild("Star1").active = true;
                endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
                endLevelGUI.transform.FindChild("GUI").transform.FindChild("PointLight").transform.animation.Play("animPointLight");
                end = true;
                level--;
                // The key is Level, then the finished level number, then Stars, e.g. Level3Stars.
                // One star is written only if nothing is stored, so a better earlier result is
                // kept.
                if (PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 0)
                {
                    print("StarsSaved");
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars"), 1);
                }
            }

            if (!(totalscore < doubleStar) && !(totalscore >= tripleStar) && !end)
            {
                endLevelGUI.transform.FindChild("Star1").active = true;
                endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
                // Stars appear one second apart before the light animation plays.
                yield return new WaitForSeconds(1);
                endLevelGUI.transform.FindChild("Star2").active = true;
                endLevelGUI.transform.FindChild("Star2").GetChild(0).active = true;
                endLevelGUI.transform.FindChild("GUI").transform.FindChild("PointLight").transform.animation.Play("animPointLight");
                end = true;
                level--;
                // Writes 2 only when the stored count is 0 or 1.
                if (PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 1 || PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 0)
                {
                    print("StarsSaved");
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars"), 2);
                }
            }

            if (!(totalscore < tripleStar) && !end)
            {
                endLevelGUI.transform.FindChild("Star1").active = true;
                endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
                yield return new WaitForSeconds(1);
                endLevelGUI.transform.FindChild("Star2").active = true;
                endLevelGUI.transform.FindChild("Star2").GetChild(0).active = true;
                yield return new WaitForSeconds(1);
                endLevelGUI.transform.FindChild("Star3").active = true;
                endLevelGUI.transform.FindChild("Star3").GetChild(0).active = true;
                endLevelGUI.transform.FindChild("GUI").transform.FindChild("PointLight").transform.animation.Play("animPointLight");
                end = true;
                print(RuntimeServices.op_Addition("lvl ", level));
                level--;
                // Three stars overwrite any stored count from 0 to 2.
                if (PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 2 || PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 1 || PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars")) == 0)
                {
                    print("StarsSaved");
                    PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", level), "Stars"), 3);
                }
            }
        }

    public virtual System.Collections.IEnumerator addScore()
    {
        // Nothing yields until the end, so the bonus count, score scaling and high-score call all
        // happen in the frame this is started.
        print("OK");
        print(RuntimeServices.InvokeBinaryOperator("op_Addition", "restsec ", UnityRuntimeServices.GetProperty(levelmanager, "restSeconds")));
        print(RuntimeServices.InvokeBinaryOperator("op_Addition", "J ", j));
        // Each remaining second adds 0.05 to bonus while restSec counts down to 0, e.g. 4 seconds
        // gives 1.20.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", restSec, 0)))
        {
            while (!RuntimeServices.EqualityOperator(restSec, 0))
            {
                bonus = bonus + 0.05f;
                print(RuntimeServices.op_Addition("bonus ", bonus));
                restSec = RuntimeServices.InvokeBinaryOperator("op_Subtraction", restSec, 1);
                print(RuntimeServices.op_Addition("total score ", Mathf.RoundToInt(totalscore)));
                print(RuntimeServices.InvokeBinaryOperator("op_Addition", "restSec ", UnityRuntimeServices.GetProperty(levelmanager, "restSeconds")));
                j = RuntimeServices.InvokeBinaryOperator("op_Addition", j, 1);
            }
        }

        // Overtime works the same way in reverse: restSec -4 climbs to 0 and bonus drops to 0.80.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", restSec, 0)))
        {
            while (!RuntimeServices.EqualityOperator(restSec, 0))
            {
                bonus = bonus - 0.05f;
                print(RuntimeServices.op_Addition("bonus ", bonus));
                restSec = RuntimeServices.InvokeBinaryOperator("op_Addition", restSec, 1);
                print(RuntimeServices.op_Addition("total score ", Mathf.RoundToInt(totalscore)));
                print(RuntimeServices.InvokeBinaryOperator("op_Addition", "restSec ", UnityRuntimeServices.GetProperty(levelmanager, "restSeconds")));
                j = RuntimeServices.InvokeBinaryOperator("op_Addition", j, 1);
            }
        }

        print(RuntimeServices.op_Addition("TS: ", totalscore));
        print(RuntimeServices.op_Addition("BT: ", bonus));
        // The bonus as a signed percent, e.g. 1.35 gives 35, 2.0 gives 100 and 0.8 gives -20.
        restSec = Mathf.RoundToInt(bonus * 100 - 100);
        // The score is scaled once the bonus is known, e.g. 1000 at 0.8 becomes 800, and that
        // value goes to the level manager's HighScore.
        totalscore = totalscore * bonus;
        // ShowGUI is started only after scaling, so the star thresholds are compared with the
        // scaled score.
        StartCoroutine_Auto(ShowGUI());
        UnityRuntimeServices.Invoke(levelmanager, "HighScore", new object[] { totalscore }, typeof(MonoBehaviour));
        yield return null;
    }

    public virtual void addScoreFast()
    {
        // Adds the remaining value directly to the score and zeroes it, with no per-second 0.05
        // multiplier steps as in addScore.
        totalscore = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", totalscore, restSec));
        restSec = 0;
    }

    public virtual void Main()
    {
    }
}
