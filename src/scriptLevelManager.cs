/*
 * Drives the level HUD: score, combo label, countdown clock and an opening title window. Awake
 * starts the clock and shows the title for wait seconds. Start resets the score and reads the
 * per-level highscore from PlayerPrefs. When resuming at a checkpoint, Start also schedules
 * save_load's Load and lights the matching marker objects. setScore gathers points into a combo
 * that addScore pays out multiplied. OnGUI draws everything each frame from these fields.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class scriptLevelManager : MonoBehaviour
{
	public bool doWindow0 = true;

	public bool doWindow1;

	public object curentLevel;

	/// <summary>
	/// Stored boxed, so every sum goes through RuntimeServices.InvokeBinaryOperator.
	/// </summary>
	public object score;

	public int highscore;

	public string curLevel = string.Empty;

	public GUIStyle scoreStyle;

	public GUIStyle timeStyle;

	public GUIStyle highscoreStyle;

	public float x;

	public float y;

	public object windowRect;

	public GUIStyle myStyleWindow;

	public GUIStyle myStyleComboWindow;

	public object width;

	public object height;

	public int windownHeight = 600;

	public int windowWidth = 700;

	public int i;

	/// <summary>
	/// Seconds left before the current combo pays out; setScore resets it to 2.
	/// </summary>
	public int comboTime = 2;

	public int combo = 1;

	public int tempScore;

	public bool endCombo;

	public int curScore;

	[NonSerialized]
	public static bool firstCheckpoint = true;

	[NonSerialized]
	public static bool notInMenu;

	public object score1;

	public bool show;

	public object labelWidth;

	public Rect comboRect = new Rect(50, 100, 100, 20);

	public GUIStyle comboStyle;

	public bool showScore = true;

	private float t;

	public float timeFromStartup;

	private object startTime;

	public int restSeconds;

	public bool showTime = true;

	private int roundedRestSeconds;

	private int displaySeconds;

	private int displayMinutes;

	public int countDownSeconds;

	public Font font;

	public Transform player;

	private PlatformInputController inputControll;

	[NonSerialized]
	public static bool levelFinished;

	public GameObject objectsToDestroy;

	public bool first;

	public float volume;

	public bool once;

	public int wait = 2;

	public bool showSlowGUI;

	public object EndLevelGUI;

	public scriptLevelManager()
	{
	}

	public virtual void Awake()
	{
		// Recorded in Awake so the countdown measures from scene load.
		startTime = Time.time;
		StartCoroutine_Auto(levelStart());
		font = (Font) Resources.Load("Kelt Caps Freehand");
		scoreStyle.font = font;
	}

	public virtual void Start()
	{
		EndLevelGUI = GameObject.Find("prefabEndLevelGUI");
		scriptRaycast.inMenu = false;
		inputControll = (PlatformInputController) player.GetComponent("PlatformInputController");
		StartCoroutine_Auto(setFont());
		if (scriptPauseMenu.checkpoint)
		{
			StartCoroutine_Auto(Load());
			if (objectsToDestroy != null)
			{
				objectsToDestroy.SetActiveRecursively(false);
			}
			if (firstCheckpoint)
			{
				GameObject.Find("prefabWrongWay").transform.GetChild(0).transform.particleEmitter.emit = true;
				GameObject.Find("prefabWrongWay").transform.GetChild(1).active = true;
			}
			else
			{
				GameObject.Find("prefabWrongWay2").transform.GetChild(0).transform.particleEmitter.emit = true;
				GameObject.Find("prefabWrongWay2").transform.GetChild(1).active = true;
			}
		}
		font = (Font) Resources.Load("Kelt Caps Freehand");
		scoreStyle.font = font;
		// With countDownSeconds 0 the clock starts at 00:00 and counts into overtime.
		restSeconds = countDownSeconds;
		doWindow1 = false;
		width = Screen.width;
		height = Screen.height;
		score = 0;
		score1 = 0;
		// The key is the level name followed by "highscore", so each level keeps its own record.
		highscore = PlayerPrefs.GetInt(RuntimeServices.op_Addition(Application.loadedLevelName, "highscore"));
		print(RuntimeServices.op_Addition("LEVEL: ", Application.loadedLevelName));
		print(RuntimeServices.op_Addition("HIGHSCORE ", PlayerPrefs.GetInt(RuntimeServices.op_Addition(Application.loadedLevelName, "highscore"))));
		labelWidth = 100;
	}

	public virtual void Update()
	{
		width = Screen.width;
		height = Screen.height;
		// Opening the menu sets first, which keeps the title window hidden for the rest of the
		// level.
		if (scriptRaycast.inMenu)
		{
			first = true;
			doWindow0 = false;
		}
		if (first)
		{
			doWindow0 = false;
		}
		if (scriptCollectable.showWatch)
		{
			// Found by name through reflection on every frame while showWatch is true, then
			// switched on with all its children.
			object slowMoGUI = UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(EndLevelGUI, "transform"), "Find", new object[1]
			{
				"SlowMoGUI"
			}), "gameObject");
			RuntimeServices.SetProperty(slowMoGUI, "active", true);
			UnityRuntimeServices.Invoke(slowMoGUI, "SetActiveRecursively", new object[1]
			{
				true
			}, typeof(MonoBehaviour));
		}
	}

	public virtual IEnumerator setScore(int points)
	{
		// i is 1 while a combo timer runs. A second call finds i at 2, skips the loop, bumps
		// combo, resets comboTime to 2 and sets i back to 1. The first call's loop then keeps
		// counting. For example, 10 then 20 points within a second leave curScore at 30 and combo
		// at 2, so 60 is paid two seconds after the second call.
		i++;
		curScore += points;
		show = true;
		// Keeps the raw sum without any combo multiplier.
		score1 = RuntimeServices.InvokeBinaryOperator("op_Addition", score1, points);
		endCombo = false;
		while (comboTime != 0 && i == 1)
		{
			yield return new WaitForSeconds(1);
			comboTime--;
			if (comboTime == 0)
			{
				show = false;
				tempScore += curScore * combo;
				StartCoroutine_Auto(addScore(curScore * combo));
				print(RuntimeServices.op_Addition("COMBO x", combo));
				combo = 1;
				i = 0;
				endCombo = true;
				comboTime = 2;
				curScore = 0;
				doWindow1 = false;
				print(RuntimeServices.op_Addition("ComboScore ", tempScore));
				break;
			}
		}
		if (!endCombo)
		{
			combo++;
			doWindow1 = true;
			comboTime = 2;
			i = 1;
		}
		print(RuntimeServices.InvokeBinaryOperator("op_Addition", "Score: ", score));
	}

	public virtual void OnGUI()
	{
		if (showScore)
		{
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[3]
			{
				new Rect(50, 50, RuntimeServices.UnboxSingle(labelWidth), 20),
				RuntimeServices.InvokeBinaryOperator("op_Addition", "Score ", score),
				scoreStyle
			}, typeof(MonoBehaviour));
		}
		string text = default(string);
		if (showTime)
		{
			// restSeconds is countDownSeconds minus the time since startTime. text uses the
			// minutes and seconds computed on the previous OnGUI call, further down.
			object elapsed = RuntimeServices.InvokeBinaryOperator("op_Subtraction", Time.time, startTime);
			restSeconds = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", countDownSeconds, elapsed));
			text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
		}
		if (restSeconds == 60)
		{
			print("One Minute Left");
		}
		// once lets the alarm sound play only the first time the clock hits zero.
		if (restSeconds == 0 && !once)
		{
			audio.transform.position = player.transform.position;
			audio.Play();
			once = true;
		}
		// Example: 125 seconds left gives 02:05, and 5 seconds over gives 00:05 (drawn red below).
		roundedRestSeconds = Mathf.CeilToInt(Mathf.Abs(restSeconds));
		displaySeconds = roundedRestSeconds % 60;
		displayMinutes = roundedRestSeconds / 60;
		if (showTime)
		{
			if (restSeconds >= 0)
			{
				// At 1280x720 the label sits at x 576 and y 36: half the width times 0.9, and half
				// the height times 0.1.
				GUI.Label(new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", width, 2), 18f / 20f)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", height, 2), 2f / 20f)), 100f, 30f), text, timeStyle);
			}
			else if (restSeconds <= 0)
			{
				timeStyle.normal.textColor = Color.red;
				GUI.Label(new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", width, 2), 18f / 20f)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", height, 2), 2f / 20f)), 100f, 30f), text, timeStyle);
			}
		}
		if (doWindow0)
		{
			// The window is placed at half the screen size minus 330 and 300. At 1280x720 that
			// puts it at 310, 60.
			windowRect = GUI.Window(0, new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", width, 2), 330)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", height, 2), 300)), windowWidth, windownHeight), DoWindow0, Application.loadedLevelName, myStyleWindow);
		}
		if (doWindow1)
		{
			GUI.Label(comboRect, RuntimeServices.op_Addition("Combo x", combo), comboStyle);
		}
	}

	public virtual void DoWindow0(int windowID)
	{
	}

	/// <summary>
	/// Shows the title window for wait seconds after load.
	/// </summary>
	public virtual IEnumerator levelStart()
	{
		doWindow0 = true;
		yield return new WaitForSeconds(wait);
		doWindow0 = false;
	}

	public virtual IEnumerator addScore(int finalScore)
	{
		print(RuntimeServices.op_Addition("FinalScore ", finalScore));
		// Adds in steps of 10, so the total is rounded up to the next multiple of 10. A finalScore
		// of 65 runs seven steps and adds 70.
		for (int x = 0; x < finalScore; x += 10)
		{
			score = RuntimeServices.InvokeBinaryOperator("op_Addition", score, 10);
		}
		yield return null;
	}

	public virtual IEnumerator HighScore(int finalScore)
	{
		// Only a score above the stored record is saved. The Highscore panel appears three seconds
		// later.
		if (finalScore > highscore)
		{
			highscore = finalScore;
			scriptPortal.newHighscore = true;
			print(RuntimeServices.op_Addition("HIGHSCORE: ", highscore));
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(Application.loadedLevelName, "highscore"), highscore);
			yield return new WaitForSeconds(3);
			GameObject.Find("prefabEndLevelGUI").transform.FindChild("Highscore").active = true;
		}
	}

	public virtual IEnumerator setFont()
	{
		// Runs only when scriptPauseMenu.setPlayer is set, and clears that flag so the load and
		// font setup happen once.
		if (scriptPauseMenu.setPlayer)
		{
			yield return new WaitForSeconds(1);
			print("LOAD");
			UnityRuntimeServices.Invoke(GetComponent("save_load"), "Load", new object[0], typeof(MonoBehaviour));
			font = (Font) Resources.Load("Kelt Caps Freehand");
			scoreStyle.font = font;
			comboStyle.font = font;
			timeStyle.font = font;
			scriptPauseMenu.setPlayer = false;
		}
	}

	public virtual IEnumerator Load()
	{
		// Waits 0.8 s, then calls Load on the save_load component of prefabLevelManager.
		yield return new WaitForSeconds(0.8f);
		UnityRuntimeServices.Invoke(GameObject.Find("prefabLevelManager").GetComponent("save_load"), "Load", new object[0], typeof(MonoBehaviour));
	}

	public virtual void Main()
	{
	}
}
