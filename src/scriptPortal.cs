/*
 * Ends a level when the player walks into this portal's trigger while the static hasKey flag is
 * set. On entry it freezes the player, swaps the camera, greys the view and runs the end-of-level
 * score and star sequence. OnTriggerEnter copies score and restSeconds from the level manager into
 * totalscore and restSec. addScore then turns the remaining seconds into a bonus multiplier,
 * scales totalscore and starts ShowGUI. Update keeps launching ShowScore once showgui is set, and
 * earned stars go to PlayerPrefs under a per-level key, only ever raising the stored count.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptPortal : MonoBehaviour
{
	public object loadedLevel;

	/// <summary>
	/// Static, so one flag covers every portal instance; it gates OnTriggerEnter and the visibility
	/// of the portal's second child.
	/// </summary>
	[NonSerialized]
	public static bool hasKey;

	public object player;

	public object playerAttack;

	public object playerMov;

	public object pauseMenu;

	public object cam;

	/// <summary>
	/// Time-bonus multiplier starting at 1; addScore moves it in 0.05 steps toward 1.2 for time
	/// left or 0.8 for overtime, then multiplies totalscore by it.
	/// </summary>
	public float bonus = 1f;

	public float volume;

	public object grayscale;

	public object vignette;

	/// <summary>
	/// Counter starting at 1, raised once per second processed in addScore's loops and printed for
	/// tracing.
	/// </summary>
	private object j;

	public object levelmanager;

	private float totalscore;

	/// <summary>
	/// Seconds left, copied from the level manager; addScore counts it down to zero, then reuses it
	/// for the bonus percentage that ShowScore displays.
	/// </summary>
	private object restSec;

	private bool once = true;

	public object curentLevel;

	/// <summary>
	/// Level number from the inspector; it is raised on entry and saved as the next level, while
	/// the star keys use this value minus one.
	/// </summary>
	public int level;

	private int lastLvl = 1;

	private int nextLevel;

	[NonSerialized]
	public static bool newHighscore;

	private object distance;

	private bool skip;

	/// <summary>
	/// Score bands: from oneStar up to doubleStar earns one star, from doubleStar up to tripleStar
	/// two, tripleStar or more three, and below oneStar none.
	/// </summary>
	public int oneStar;

	public int doubleStar;

	public int tripleStar;

	public object cam2;

	public Transform endLevelGUI;

	private bool showgui;

	/// <summary>
	/// Set once ShowGUI has handled a star band, so no later band in the same run also fires.
	/// </summary>
	private bool end;

	private bool showStars;

	public virtual void Start()
	{
		j = 1;
		endLevelGUI = GameObject.Find("prefabEndLevelGUI").transform;
		newHighscore = false;
		levelmanager = GameObject.Find("prefabLevelManager").transform.GetComponent("scriptLevelManager");
		player = GameObject.FindGameObjectWithTag("Player");
		pauseMenu = GameObject.Find("prefabPauseMenu");
		playerAttack = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("scriptAttack");
		playerMov = GameObject.FindGameObjectWithTag("Player").transform.GetComponent("CharacterMotor");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		// Camera component of the GUI camera, handed to scriptRaycast as its Kamera on entry.
		cam2 = GameObject.FindGameObjectWithTag("CameraGUI").camera;
		loadedLevel = Application.loadedLevel;
		// Build index of the scene after the current one.
		loadedLevel = (int)loadedLevel + 1;
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(transform.position, ((GameObject)player).transform.position);
		if (Input.GetKeyDown(KeyCode.H))
		{
			// Pressing H deletes the stored highscore for the current scene name.
			PlayerPrefs.DeleteKey(Application.loadedLevelName + "highscore");
		}
		if (showgui)
		{
			// Runs every frame while showgui is true, so a new ShowScore coroutine starts on each
			// frame after the portal is entered.
			StartCoroutine_Auto(ShowScore());
		}
		print("KEY " + hasKey);
		if (hasKey)
		{
			// Child index 1 appears only while the key is held.
			transform.GetChild(1).active = true;
		}
		else
		{
			transform.GetChild(1).active = false;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Nothing happens unless the player carries the key.
		if (other.transform.tag == "Player" && hasKey)
		{
			((Component)levelmanager).transform.audio.Stop();
			RuntimeServices.SetProperty(((GameObject)cam).transform.GetComponent("scriptRaycast"), "Kamera", cam2);
			audio.Play();
			level++;
			print("DOOR");
			// Stores the raised value as the level to continue from.
			PlayerPrefs.SetInt("level", level);
			foreach (Transform child in endLevelGUI.transform.FindChild("GUI"))
			{
				child.active = true;
			}
			showgui = true;
			print("nextLEVEL: " + level);
			((Behaviour)((GameObject)player).transform.GetComponent("scriptAttack")).enabled = false;
			((Behaviour)((GameObject)player).transform.GetComponent("scriptAttack")).enabled = false;
			RuntimeServices.SetProperty(levelmanager, "showScore", false);
			RuntimeServices.SetProperty(levelmanager, "showTime", false);
			scriptLevelManager.notInMenu = true;
			scriptPauseMenu.checkpoint = false;
			((GameObject)pauseMenu).active = false;
			((GameObject)player).transform.FindChild("poorboy_root").gameObject.SetActiveRecursively(false);
			scriptRaycast.inMenu = true;
			((Behaviour)playerMov).enabled = false;
			// Disabling the trigger keeps this block from running again; once guards the scoring
			// as well.
			transform.collider.enabled = false;
			grayscale = ((GameObject)cam).transform.GetComponent("GrayscaleEffect");
			vignette = ((GameObject)cam).transform.GetComponent("Vignetting");
			((Behaviour)grayscale).enabled = true;
			((Behaviour)vignette).enabled = true;
			RuntimeServices.SetProperty(vignette, "intensity", 5);
			RuntimeServices.SetProperty(vignette, "blur", 2);
			// A negative restSeconds is treated as overtime by addScore and ShowScore.
			totalscore = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(levelmanager, "score"));
			restSec = RuntimeServices.GetProperty(levelmanager, "restSeconds");
			// addScore applies the time bonus before its first yield, so SaveStars here and ShowGUI
			// later both save stars from the score with the bonus applied.
			if (once)
			{
				StartCoroutine_Auto(addScore());
				SaveStars();
				once = false;
			}
		}
	}

	/// <summary>
	/// Reveals the end screen one second apart: raw score first, then the time bonus, then the
	/// bonus-adjusted final score, and finally sets showStars.
	/// </summary>
	public virtual IEnumerator ShowScore()
	{
		endLevelGUI.transform.FindChild("Score").active = true;
		endLevelGUI.transform.FindChild("ScoreNumber").active = true;
		((TextMesh)endLevelGUI.transform.FindChild("ScoreNumber").GetComponent("TextMesh")).text = string.Empty + RuntimeServices.GetProperty(levelmanager, "score");
		yield return new WaitForSeconds(1f);
		// The sign is taken from the level manager's restSeconds, but the digits come from
		// restSec, which addScore has set to bonus×100 mod 100; bonus 1.15 gives 15, shown as
		// +15%.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(levelmanager, "restSeconds"), 0)))
		{
			endLevelGUI.transform.FindChild("TimeBonus").active = true;
			endLevelGUI.transform.FindChild("TimeBonusNumber").active = true;
			((TextMesh)endLevelGUI.transform.FindChild("TimeBonusNumber").GetComponent("TextMesh")).text = "+" + Mathf.RoundToInt(RuntimeServices.UnboxSingle(restSec)) + "%";
		}
		// Overtime: bonus 0.85 leaves restSec at 85, shown as -(100-85) = -15%.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(levelmanager, "restSeconds"), 0)))
		{
			endLevelGUI.transform.FindChild("TimeBonus").active = true;
			endLevelGUI.transform.FindChild("TimeBonusNumber").active = true;
			((TextMesh)endLevelGUI.transform.FindChild("TimeBonusNumber").GetComponent("TextMesh")).text = "-" + (100 - Mathf.RoundToInt(RuntimeServices.UnboxSingle(restSec))) + "%";
		}
		yield return new WaitForSeconds(1f);
		endLevelGUI.transform.FindChild("FinalScore").active = true;
		endLevelGUI.transform.FindChild("FinalScoreNumber").active = true;
		((TextMesh)endLevelGUI.transform.FindChild("FinalScoreNumber").GetComponent("TextMesh")).text = string.Empty + Mathf.RoundToInt(totalscore);
		showStars = true;
	}

	/// <summary>
	/// After three seconds, lights one to three stars one second apart according to totalscore's
	/// band, plays the point light animation and saves the star count if it beats the stored one.
	/// Entry raised level, so level-- gives the finished level's key: a level of 4 writes
	/// Level3Stars. Unlike SaveStars, it does not restore level.
	/// </summary>
	public virtual IEnumerator ShowGUI()
	{
		yield return new WaitForSeconds(3f);
		if (!(totalscore < oneStar) && !(totalscore >= doubleStar) && !end)
		{
			endLevelGUI.transform.FindChild("Star1").active = true;
			endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
			endLevelGUI.transform.FindChild("GUI").FindChild("PointLight").animation.Play("animPointLight");
			end = true;
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 1);
			}
		}
		if (!(totalscore < doubleStar) && !(totalscore >= tripleStar) && !end)
		{
			endLevelGUI.transform.FindChild("Star1").active = true;
			endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
			yield return new WaitForSeconds(1f);
			endLevelGUI.transform.FindChild("Star2").active = true;
			endLevelGUI.transform.FindChild("Star2").GetChild(0).active = true;
			endLevelGUI.transform.FindChild("GUI").FindChild("PointLight").animation.Play("animPointLight");
			end = true;
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 1 || PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 2);
			}
		}
		if (!(totalscore < tripleStar) && !end)
		{
			endLevelGUI.transform.FindChild("Star1").active = true;
			endLevelGUI.transform.FindChild("Star1").GetChild(0).active = true;
			yield return new WaitForSeconds(1f);
			endLevelGUI.transform.FindChild("Star2").active = true;
			endLevelGUI.transform.FindChild("Star2").GetChild(0).active = true;
			yield return new WaitForSeconds(1f);
			endLevelGUI.transform.FindChild("Star3").active = true;
			endLevelGUI.transform.FindChild("Star3").GetChild(0).active = true;
			endLevelGUI.transform.FindChild("GUI").FindChild("PointLight").animation.Play("animPointLight");
			end = true;
			print("lvl " + level);
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 2 || PlayerPrefs.GetInt("Level" + level + "Stars") == 1 || PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 3);
			}
		}
	}

	/// <summary>
	/// Both loops run without yielding, so the whole bonus is settled in one call. Each second left
	/// adds 0.05 up to 1.2, so 3 seconds give 1.15 and 10 stop at 1.2. Each second of overtime
	/// subtracts 0.05 down to 0.8.
	/// </summary>
	public virtual IEnumerator addScore()
	{
		print("OK");
		print("restsec " + RuntimeServices.GetProperty(levelmanager, "restSeconds"));
		print("J " + j);
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", restSec, 0)))
		{
			while (!RuntimeServices.EqualityOperator(restSec, 0))
			{
				if (!(bonus > 1.2f))
				{
					bonus += 0.05f;
				}
				if (!(bonus <= 1.2f))
				{
					bonus = 1.2f;
				}
				print("bonus " + bonus);
				restSec = RuntimeServices.InvokeBinaryOperator("op_Subtraction", restSec, 1);
				print("total score " + Mathf.RoundToInt(totalscore));
				print("restSec " + RuntimeServices.GetProperty(levelmanager, "restSeconds"));
				j = (int)j + 1;
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", restSec, 0)))
		{
			while (!RuntimeServices.EqualityOperator(restSec, 0))
			{
				if (!(bonus < 0.8f))
				{
					bonus -= 0.05f;
				}
				if (!(bonus >= 0.8f))
				{
					bonus = 0.8f;
				}
				print("bonus " + bonus);
				restSec = RuntimeServices.InvokeBinaryOperator("op_Addition", restSec, 1);
				print("total score " + Mathf.RoundToInt(totalscore));
				print("restSec " + RuntimeServices.GetProperty(levelmanager, "restSeconds"));
				j = (int)j + 1;
			}
		}
		print("TS: " + totalscore);
		print("BT: " + bonus);
		// Keeps only the percentage digits for ShowScore: 1.15×100 % 100 = 15, and 0.85 gives 85.
		restSec = Mathf.RoundToInt(bonus * 100f % 100f);
		// For example, 1000 points at bonus 1.15 become 1150.
		totalscore *= bonus;
		StartCoroutine_Auto(ShowGUI());
		// Hands the bonus-adjusted total to the level manager's HighScore method.
		UnityRuntimeServices.Invoke(levelmanager, "HighScore", new object[1] { totalscore }, typeof(MonoBehaviour));
		yield return null;
	}

	/// <summary>
	/// Adds the remaining seconds straight onto totalscore and clears restSec, without the
	/// multiplier that addScore applies.
	/// </summary>
	public virtual void addScoreFast()
	{
		totalscore = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", totalscore, restSec));
		restSec = 0;
	}

	/// <summary>
	/// Writes the same star count ShowGUI will, but at once and with no display; each band
	/// overwrites only a smaller stored value.
	/// </summary>
	public virtual void SaveStars()
	{
		// ShowGUI steps level down again, so the next level is put back once the stars are saved.
		nextLevel = level;
		if (!(totalscore < oneStar) && !(totalscore >= doubleStar))
		{
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 1);
			}
		}
		if (!(totalscore < doubleStar) && !(totalscore >= tripleStar))
		{
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 1 || PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 2);
			}
		}
		if (!(totalscore < tripleStar))
		{
			print("lvl " + level);
			level--;
			if (PlayerPrefs.GetInt("Level" + level + "Stars") == 2 || PlayerPrefs.GetInt("Level" + level + "Stars") == 1 || PlayerPrefs.GetInt("Level" + level + "Stars") == 0)
			{
				print("StarsSaved");
				PlayerPrefs.SetInt("Level" + level + "Stars", 3);
			}
		}
		level = nextLevel;
	}

	public virtual void Main()
	{
	}
}
