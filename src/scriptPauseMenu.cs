/*
 * Runs the in-game pause and failure menu. Each frame, Update watches the Escape key and the
 * static flags fall, spikes, saveSphere and playerDeath. When one fires it freezes time, disables
 * player attack and movement, hides the score and timer, and turns on the camera's grayscale and
 * vignette effects. Those branches set doWindow0 or doWindow1, which OnGUI reads to draw a window
 * filled by DoWindow0 (restart, load checkpoint, exit) or DoWindow1 (checkpoint notice). Start
 * must run before the rest, because every later step uses the scene objects it looks up. The pause
 * window's buttons clear the shared static flags before they load a scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptPauseMenu : MonoBehaviour
{
	/// <summary>
	/// Boxed copies of Screen.height and Screen.width, refreshed in Start and every Update; OnGUI
	/// divides them through runtime operator calls to place both windows.
	/// </summary>
	public object height;

	public object width;

	public object toggle;

	public object slider;

	public int x = 500;

	public int y = 200;

	/// <summary>
	/// These sizes set both windows and, through Start, the button positions inside the pause
	/// window.
	/// </summary>
	public int windownHeight = 600;

	public int windowWidth = 700;

	public GUIStyle TextStyle = new GUIStyle();

	public Font myFont;

	public GUIStyle myStyleLabel;

	public GUIStyle myStyleWindow;

	public GUIStyle myStyleButton;

	public GUIStyle myStyleButton2;

	public GUIStyleState onHover;

	/// <summary>
	/// Camera effect components looked up by type name on the main camera; each pause branch
	/// fetches them again, so the buttons' disable calls act on the last fetched pair.
	/// </summary>
	public object grayscale;

	public object vignette;

	public object cam;

	public string text;

	public object xpos;

	public object ypos;

	/// <summary>
	/// Found by name in Start; every toggle is guarded by ToBool, so a missing object just skips
	/// the active switch.
	/// </summary>
	public object stopGUI;

	public bool GuiTut;

	public Rect windowRect;

	public Rect windowRect2;

	public bool doWindow0;

	public bool doWindow1;

	/// <summary>
	/// These rectangles are in window-local coordinates, because GUI.Window draws the controls made
	/// in its callback relative to the window's client area.
	/// </summary>
	public Rect buttonRect;

	public Rect buttonRect2;

	public Rect buttonRect3;

	/// <summary>
	/// Restyled every Update: grey text and no hover background while checkpoint is false, white
	/// text and backTexture on hover once it is true.
	/// </summary>
	public GUIStyle myStyleButtonUnAvaible;

	public object player;

	public object playerAttack;

	public object playerMov;

	public object levelManager;

	/// <summary>
	/// Static, so it is shared by every instance and keeps its value across LoadLevel calls; it
	/// alone decides whether the checkpoint button responds.
	/// </summary>
	[NonSerialized]
	public static bool checkpoint;

	[NonSerialized]
	public static bool checkpoint2;

	[NonSerialized]
	public static bool setPlayer;

	/// <summary>
	/// fall, spikes and playerDeath each start a pause in Update only while timeScale is 1, so each
	/// fires once until time is resumed.
	/// </summary>
	[NonSerialized]
	public static bool fall;

	public Texture backTexture;

	[NonSerialized]
	public static bool spikes;

	[NonSerialized]
	public static bool saveSphere;

	[NonSerialized]
	public static bool playerDeath;

	public bool show;

	public float volume;

	/// <summary>
	/// Centres both rectangles with integer division; on a 1920x1080 screen x = 960 - 350 = 610 and
	/// y = 540 - 300 = 240.
	/// </summary>
	public scriptPauseMenu()
	{
		windowRect = new Rect(Screen.width / 2 - windowWidth / 2, Screen.height / 2 - windownHeight / 2, windowWidth, windownHeight);
		windowRect2 = new Rect(Screen.width / 2 - windowWidth / 2, Screen.height / 2 - windownHeight / 2, windowWidth, windownHeight);
	}

	static scriptPauseMenu()
	{
	}

	/// <summary>
	/// Caches scene objects and components; GetComponent with a string returns null when no
	/// component of that name is on the object, and the later late-bound calls depend on these
	/// lookups.
	/// </summary>
	public virtual void Start()
	{
		stopGUI = GameObject.Find("prefabStopGUI");
		levelManager = GameObject.Find("prefabLevelManager");
		player = GameObject.FindGameObjectWithTag("Player");
		playerAttack = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("scriptAttack");
		playerMov = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("CharacterMotor");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		TextStyle.normal.textColor = Color.white;
		TextStyle.font = myFont;
		width = Screen.width;
		height = Screen.height;
		xpos = Screen.width - windowWidth / 2;
		ypos = Screen.height - windownHeight / 2;
		// With the 700x600 window: buttonRect = (250,195,215,40), buttonRect2 = (180,120,350,40),
		// buttonRect3 = (215,270,280,40), so from top to bottom the buttons are checkpoint,
		// restart and exit, each centred near x 355.
		buttonRect = new Rect(windowWidth / 2 - 100, windownHeight / 2 - 105, 215f, 40f);
		buttonRect2 = new Rect(windowWidth / 2 - 170, windownHeight / 2 - 180, 350f, 40f);
		buttonRect3 = new Rect(windowWidth / 2 - 135, windownHeight / 2 - 30, 280f, 40f);
	}

	public virtual void Update()
	{
		print(RuntimeServices.op_Addition("Checkpoint: ", checkpoint));
		if (!checkpoint)
		{
			myStyleButtonUnAvaible.normal.textColor = new Color32(179, 183, 183, 255);
			myStyleButtonUnAvaible.hover.background = null;
		}
		else
		{
			myStyleButtonUnAvaible.normal.textColor = new Color32(255, 255, 255, 255);
			// Unity's null check makes a destroyed or unassigned texture count as false.
			if (backTexture)
			{
				myStyleButtonUnAvaible.hover.background = (Texture2D)backTexture;
			}
		}
		width = Screen.width;
		height = Screen.height;
		xpos = Screen.width - windowWidth / 2;
		ypos = Screen.height - windownHeight / 2;
		// Escape pauses only at normal speed with neither level-manager window open. The resume
		// branch repeats the window checks but not the speed check, so in practice it runs only
		// while time is already stopped.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Both level-manager flags are read through late-bound property lookups on the
			// scriptLevelManager component; doWindow1 is compared with false and doWindow0 is
			// converted with ToBool.
			if (Time.timeScale == 1 && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(levelManager, "transform"), "GetComponent", new object[1] { "scriptLevelManager" }), "doWindow1"), false) && !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(levelManager, "transform"), "GetComponent", new object[1] { "scriptLevelManager" }), "doWindow0")))
			{
				Time.timeScale = 0f;
				// Time is frozen first, then the PlayerRun child is hidden and children 1 and 2
				// are shown; the GetChild indexes depend on the order of the player's children in
				// the hierarchy.
				RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "Find", new object[1] { "PlayerRun" }), "active", false);
				scriptLevelManager.notInMenu = true;
				RuntimeServices.SetProperty(playerAttack, "enabled", false);
				RuntimeServices.SetProperty(playerMov, "enabled", false);
				scriptRaycast.inMenu = true;
				if (RuntimeServices.ToBool(stopGUI))
				{
					RuntimeServices.SetProperty(stopGUI, "active", false);
				}
				RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetChild", new object[1] { 1 }), "active", true);
				RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetChild", new object[1] { 2 }), "active", true);
				doWindow0 = true;
				RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showScore", false);
				RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showTime", false);
				// The effects are fetched here and kept in the fields so that resuming and the
				// window buttons can switch off the same components.
				grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
				vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "Vignetting" }, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(grayscale, "enabled", true);
				RuntimeServices.SetProperty(vignette, "enabled", true);
				RuntimeServices.SetProperty(vignette, "intensity", 5);
				RuntimeServices.SetProperty(vignette, "blur", 2);
			}
			else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(levelManager, "transform"), "GetComponent", new object[1] { "scriptLevelManager" }), "doWindow1"), false) && !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(levelManager, "transform"), "GetComponent", new object[1] { "scriptLevelManager" }), "doWindow0")))
			{
				// Resume reactivates the whole player hierarchy and resets scriptRun.once to false
				// before restoring the level manager, time scale and controls.
				UnityRuntimeServices.Invoke(player, "SetActiveRecursively", new object[1] { true }, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "Find", new object[1] { "PlayerRun" }), "GetComponent", new object[1] { "scriptRun" }), "once", false);
				if (RuntimeServices.ToBool(stopGUI))
				{
					RuntimeServices.SetProperty(stopGUI, "active", true);
				}
				RuntimeServices.SetProperty(levelManager, "active", true);
				RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showScore", true);
				RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showTime", true);
				scriptLevelManager.notInMenu = false;
				Time.timeScale = 1f;
				scriptRaycast.inMenu = false;
				RuntimeServices.SetProperty(playerAttack, "enabled", true);
				RuntimeServices.SetProperty(playerMov, "enabled", true);
				doWindow0 = false;
				RuntimeServices.SetProperty(grayscale, "enabled", false);
				RuntimeServices.SetProperty(vignette, "enabled", false);
			}
		}
		// Mirrors the Escape pause but leaves PlayerRun and the player's children untouched.
		if (fall && Time.timeScale == 1f)
		{
			Time.timeScale = 0f;
			scriptLevelManager.notInMenu = true;
			RuntimeServices.SetProperty(playerAttack, "enabled", false);
			RuntimeServices.SetProperty(playerMov, "enabled", false);
			scriptRaycast.inMenu = true;
			if (RuntimeServices.ToBool(stopGUI))
			{
				RuntimeServices.SetProperty(stopGUI, "active", false);
			}
			doWindow0 = true;
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showScore", false);
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showTime", false);
			grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
			vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "Vignetting" }, typeof(MonoBehaviour));
			RuntimeServices.SetProperty(grayscale, "enabled", true);
			RuntimeServices.SetProperty(vignette, "enabled", true);
			RuntimeServices.SetProperty(vignette, "intensity", 5);
			RuntimeServices.SetProperty(vignette, "blur", 2);
		}
		// Same freeze as the fall branch; here doWindow0 is set after the effects instead of
		// before them.
		if (spikes && Time.timeScale == 1f)
		{
			Time.timeScale = 0f;
			scriptLevelManager.notInMenu = true;
			RuntimeServices.SetProperty(playerAttack, "enabled", false);
			RuntimeServices.SetProperty(playerMov, "enabled", false);
			scriptRaycast.inMenu = true;
			if (RuntimeServices.ToBool(stopGUI))
			{
				RuntimeServices.SetProperty(stopGUI, "active", false);
			}
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showScore", false);
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showTime", false);
			grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
			vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "Vignetting" }, typeof(MonoBehaviour));
			RuntimeServices.SetProperty(grayscale, "enabled", true);
			RuntimeServices.SetProperty(vignette, "enabled", true);
			RuntimeServices.SetProperty(vignette, "intensity", 5);
			RuntimeServices.SetProperty(vignette, "blur", 2);
			doWindow0 = true;
		}
		// saveSphere is checked every frame with no timeScale guard. Whenever it is false and the
		// pause window is closed, the else branch re-enables player control and the level manager
		// every frame, and forces notInMenu true.
		if (saveSphere)
		{
			// Unlike the other branches, the save sphere does not stop time; it deactivates the
			// level manager object and opens the checkpoint window instead of the pause window.
			scriptLevelManager.notInMenu = true;
			RuntimeServices.SetProperty(playerAttack, "enabled", false);
			RuntimeServices.SetProperty(playerMov, "enabled", false);
			scriptRaycast.inMenu = true;
			if (RuntimeServices.ToBool(stopGUI))
			{
				RuntimeServices.SetProperty(stopGUI, "active", false);
			}
			RuntimeServices.SetProperty(levelManager, "active", false);
			doWindow1 = true;
		}
		else if (!saveSphere && !doWindow0)
		{
			scriptLevelManager.notInMenu = true;
			RuntimeServices.SetProperty(playerAttack, "enabled", true);
			RuntimeServices.SetProperty(playerMov, "enabled", true);
			scriptRaycast.inMenu = false;
			if (RuntimeServices.ToBool(stopGUI))
			{
				RuntimeServices.SetProperty(stopGUI, "active", true);
			}
			RuntimeServices.SetProperty(levelManager, "active", true);
			grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
			doWindow1 = false;
		}
		// A death pause first clears EnemyAIMagi.allEnemiesDead and resets PlayerHealth.curHealth
		// to 100, then freezes and deactivates player child 4 besides the usual steps.
		if (playerDeath && Time.timeScale == 1f)
		{
			EnemyAIMagi.allEnemiesDead = false;
			Time.timeScale = 0f;
			RuntimeServices.SetProperty(RuntimeServices.Invoke(player, "GetComponent", new object[1] { "PlayerHealth" }), "curHealth", 100);
			scriptLevelManager.notInMenu = true;
			RuntimeServices.SetProperty(playerAttack, "enabled", false);
			RuntimeServices.SetProperty(playerMov, "enabled", false);
			scriptRaycast.inMenu = true;
			if (RuntimeServices.ToBool(stopGUI))
			{
				RuntimeServices.SetProperty(stopGUI, "active", false);
			}
			RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetChild", new object[1] { 4 }), "active", false);
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showScore", false);
			RuntimeServices.SetProperty(RuntimeServices.Invoke(levelManager, "GetComponent", new object[1] { "scriptLevelManager" }), "showTime", false);
			grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
			vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "Vignetting" }, typeof(MonoBehaviour));
			RuntimeServices.SetProperty(grayscale, "enabled", true);
			RuntimeServices.SetProperty(vignette, "enabled", true);
			RuntimeServices.SetProperty(vignette, "intensity", 5);
			RuntimeServices.SetProperty(vignette, "blur", 2);
			doWindow0 = true;
		}
	}

	public virtual void Saving()
	{
	}

	/// <summary>
	/// Runs as the GUI.Window callback, which IMGUI can call more than once per frame for different
	/// events, so the PlayerRun deactivation repeats on each call.
	/// </summary>
	public virtual void DoWindow0(int windowID)
	{
		RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "Find", new object[1] { "PlayerRun" }), "active", false);
		TextStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(10f, 10f, windowWidth, windownHeight), text.ToString(), myStyleLabel);
		// Restart clears every failure flag plus checkpoint and setPlayer, then reloads the
		// current scene; timeScale is set back to 1 first because it is global and would stay 0 in
		// the new scene.
		if (GUI.Button(buttonRect, "Restart Level", myStyleButton))
		{
			scriptTriggerSpikes.isTriggered = false;
			EnemyAIMagi.allEnemiesDead = false;
			Time.timeScale = 1f;
			doWindow0 = false;
			checkpoint = false;
			fall = false;
			spikes = false;
			playerDeath = false;
			RuntimeServices.SetProperty(grayscale, "enabled", false);
			RuntimeServices.SetProperty(vignette, "enabled", false);
			scriptPortal.hasKey = false;
			scriptLevelManager.notInMenu = false;
			setPlayer = false;
			Application.LoadLevel(Application.loadedLevelName);
		}
		// GUI.Button is evaluated before checkpoint, so the button is always drawn, but clicks do
		// nothing without a checkpoint; unlike Restart, this path leaves checkpoint and setPlayer
		// unchanged before reloading.
		if (GUI.Button(buttonRect2, "Load last Checkpoint", myStyleButtonUnAvaible) && checkpoint)
		{
			scriptTriggerSpikes.isTriggered = false;
			scriptLevelManager.notInMenu = false;
			Time.timeScale = 1f;
			RuntimeServices.SetProperty(playerAttack, "enabled", true);
			RuntimeServices.SetProperty(playerMov, "enabled", true);
			fall = false;
			playerDeath = false;
			spikes = false;
			doWindow0 = false;
			RuntimeServices.SetProperty(grayscale, "enabled", false);
			RuntimeServices.SetProperty(vignette, "enabled", false);
			scriptPortal.hasKey = false;
			print("SetPlayer");
			UnityRuntimeServices.Invoke(player, "SetActiveRecursively", new object[1] { true }, typeof(MonoBehaviour));
			Application.LoadLevel(Application.loadedLevelName);
		}
		// Exit picks the menu scene from the saved "level" value: 12 or lower, including a missing
		// key, which GetInt returns as 0, loads MainMenu2; anything higher loads mainMenu.
		if (GUI.Button(buttonRect3, "Exit to Main Menu", myStyleButton))
		{
			scriptTriggerSpikes.isTriggered = false;
			Time.timeScale = 1f;
			doWindow0 = false;
			RuntimeServices.SetProperty(grayscale, "enabled", false);
			RuntimeServices.SetProperty(vignette, "enabled", false);
			fall = false;
			spikes = false;
			playerDeath = false;
			checkpoint = false;
			scriptPortal.hasKey = false;
			scriptLevelManager.notInMenu = false;
			if (PlayerPrefs.GetInt("level") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else
			{
				Application.LoadLevel("mainMenu");
			}
		}
	}

	/// <summary>
	/// Every call restores normal time and clears doWindow0, fall, spikes and the menu flags while
	/// it shows the Checkpoint label.
	/// </summary>
	public virtual void DoWindow1(int windowID)
	{
		Time.timeScale = 1f;
		GUI.Label(buttonRect3, "Checkpoint", myStyleButton);
		doWindow0 = false;
		fall = false;
		spikes = false;
		scriptRaycast.inMenu = false;
		scriptPortal.hasKey = false;
		scriptLevelManager.notInMenu = false;
	}

	/// <summary>
	/// Both windows use ID 0 and are placed at width/2 - 330 and height/2 - 300; on a 1920x1080
	/// screen that is (630, 240). The position is rebuilt on every call, so the returned rectangle
	/// does not carry over.
	/// </summary>
	public virtual void OnGUI()
	{
		if (doWindow0)
		{
			windowRect = GUI.Window(0, new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", width, 2), 330)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", height, 2), 300)), windowWidth, windownHeight), DoWindow0, "Pause", myStyleWindow);
		}
		if (doWindow1)
		{
			windowRect2 = GUI.Window(0, new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", width, 2), 330)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", height, 2), 300)), windowWidth, windownHeight), DoWindow1, string.Empty, myStyleWindow);
		}
	}

	public virtual void Main()
	{
	}
}
