/*
 * Drives the level-select screen through the PlayerPrefs keys "level" (the level number most
 * recently stored) and "MaxLevel" (the highest unlocked level). Each frame, Update raises MaxLevel
 * to "level" when that is higher. Then, when the tile reported by scriptRaycast1 is left-clicked
 * and its number is within MaxLevel, it saves that number as "level" and loads the "Loading"
 * scene; scriptLoading.Start reads that key. LockedLevels tints the tiles under jungleLevels and
 * iceLevels by comparing each tile's Level component with MaxLevel. Start runs it after a short
 * delay, and RestartMaxLevel runs it after wiping progress. Escape returns to one of two menu
 * scenes, chosen by MaxLevel.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class scriptLevelSelect : MonoBehaviour
{
	public int level;
	
	[NonSerialized]
	public static int unlockedLevel = 6;
	
	/// <summary>
	/// Copy of the "level" key, refreshed every frame in Update; it is 0 when the key was never
	/// set.
	/// </summary>
	private int lastLevel;
	
	private int maxLevel;
	
	/// <summary>
	/// Update adds the transform of each clicked tile here just before that tile's scene loads.
	/// </summary>
	public Array unlockedLevels;
	
	private int i;
	
	/// <summary>
	/// Parent of the jungle tiles. Its children are walked in hierarchy order, and LockedLevels
	/// reads the level member of each child's Level component to compare with MaxLevel.
	/// </summary>
	public Transform jungleLevels;
	
	/// <summary>
	/// Parent of the ice tiles, handled like jungleLevels; RestartMaxLevel numbers them after the
	/// jungle tiles.
	/// </summary>
	public Transform iceLevels;
	
	/// <summary>
	/// The level numbers whose keys F8 deletes: x counts the jungle tiles from 1, y the ice tiles on
	/// from there.
	/// </summary>
	private int x;
	
	private int y;
	
	public scriptLevelSelect()
	{
		level = 4;
		unlockedLevels = new Array();
	}

	public virtual void Start()
	{
		// Runs LockedLevels 0.1 s after start. Invoke finds the method by name, so renaming
		// LockedLevels without changing this string stops the start-up tinting.
		Invoke("LockedLevels", 0.1f);
	}

	public virtual void Update()
	{
		//Restart unlocked levels
		if (Input.GetKeyDown(KeyCode.F8))
		{
			// RestartMaxLevel sets "level" and "MaxLevel" to 1 before the copy step below, so that
			// step cannot raise MaxLevel again in the same frame.
			RestartMaxLevel();
		}
		//ReturnToMainMenu
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// GetInt gives 0 for a missing key, so a fresh save goes to "MainMenu2". For example,
			// MaxLevel 12 also goes there, while 13 goes to "mainMenu".
			if (PlayerPrefs.GetInt("MaxLevel") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else
			{
				Application.LoadLevel("mainMenu");
			}
		}
		
		lastLevel = PlayerPrefs.GetInt("level");
		print(RuntimeServices.op_Addition("lastLevel: ", lastLevel));
		
		// MaxLevel only rises here: with "level" 7 and MaxLevel 5 it becomes 7, while a lower
		// "level" leaves it alone. Only RestartMaxLevel lowers it.
		if (lastLevel > PlayerPrefs.GetInt("MaxLevel"))
		{
			PlayerPrefs.SetInt("MaxLevel", lastLevel);
		}
		print(RuntimeServices.op_Addition("UNLOCKED LEVEL: ", PlayerPrefs.GetInt("MaxLevel")));
		// castedObject is a static set by scriptRaycast1 and is null when nothing is hit. Each
		// tile below needs its exact name, a left click in this frame and a MaxLevel of at least
		// its number. Plane1 has no MaxLevel check, so level 1 is always playable. With MaxLevel
		// 3, Plane3 loads but Plane4 is ignored.
		if (scriptRaycast1.castedObject != null)
		{
			if (scriptRaycast1.castedObject.transform.name == "Plane1" && Input.GetMouseButtonDown(0))
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				// "level" must be saved before the scene change, since scriptLoading.Start reads
				// this key to choose the scene index it loads.
				PlayerPrefs.SetInt("level", 1);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane2" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 2)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 2);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane3" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 3)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 3);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane4" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 4)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				i++;
				PlayerPrefs.SetInt("level", 4);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane5" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 5)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 5);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane6" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 6)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 6);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane7" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 7)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 7);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane8" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 8)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 8);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane9" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 9)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 9);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane10" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 10)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 10);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane11" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 11)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 11);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane12" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 12)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 12);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane13" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 13)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 13);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane14" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 14)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 14);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane15" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 15)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 15);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane16" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 16)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 16);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane17" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 17)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 17);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane18" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 18)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 18);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane19" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 19)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 19);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane20" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 20)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 20);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane21" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 21)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 21);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane22" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 22)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 22);
				Application.LoadLevel("Loading");
			}
			if (scriptRaycast1.castedObject.transform.name == "Plane23" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 23)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 23);
				Application.LoadLevel("Loading");
			}
			// Plane24 is the last name handled here, so a tile numbered above 24 cannot be started
			// from this screen.
			if (scriptRaycast1.castedObject.transform.name == "Plane24" && Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("MaxLevel") >= 24)
			{
				unlockedLevels.Push(scriptRaycast1.castedObject.transform);
				PlayerPrefs.SetInt("level", 24);
				Application.LoadLevel("Loading");
			}
		}
	}

	/// <summary>
	/// Resets progress to level 1, deletes the per-level score and star keys, one pair for each
	/// child of jungleLevels and then iceLevels, and colours the tiles again.
	/// </summary>
	public virtual void RestartMaxLevel()
	{
		// With both keys at 1, only Plane1 passes the checks in Update, and the lastLevel copy
		// there cannot lift MaxLevel.
		PlayerPrefs.SetInt("MaxLevel", 1);
		PlayerPrefs.SetInt("level", 1);
		x = 1;
		object i;
		IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(jungleLevels);
		for (;enumerator1.MoveNext();)
		{
			i = enumerator1.Current;
			// Key names come from the position counter, not from each tile's Level component. The
			// third jungle child clears "Level 3highscore" (with a space) and "Level3Stars"
			// (without one). With 12 jungle children, x runs from 1 to 12 and ends at 13, where
			// the ice numbering starts.
			PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level ", x), "highscore"));
			PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", x), "Stars"));
			x++;
		}
		object j;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(iceLevels);
		// The ice tiles follow the jungle tiles, so y goes on from x.
		y = x;
		for (;enumerator2.MoveNext();)
		{
			j = enumerator2.Current;
			PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level ", y), "highscore"));
			PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", y), "Stars"));
			y++;
		}
		// Tints the tiles again after the reset, so every tile above level 1 gets the blue-grey
		// colour.
		LockedLevels();
	}

	/// <summary>
	/// Walks jungleLevels, then iceLevels, through late-bound calls and sets each tile's material
	/// colour. A tile turns blue-grey (0.3, 0.4, 0.6) when its Level component's level exceeds
	/// MaxLevel, and white otherwise. With MaxLevel 5, a tile at level 6 goes blue-grey and one at
	/// level 5 goes white.
	/// </summary>
	public virtual void LockedLevels()
	{
		object i;
		IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(jungleLevels);
		object j;
		IEnumerator enumerator2;
		while (enumerator1.MoveNext())
		{
			i = enumerator1.Current;
			// The test uses the tile's own level value, read through GetComponent("Level"), not
			// its position under the parent.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(i, "transform"), "GetComponent", new object[]{"Level"}), "level"), PlayerPrefs.GetInt("MaxLevel"))))
			{
				print(RuntimeServices.InvokeBinaryOperator("op_Addition", "PLANE ", UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(i, "transform"), "GetComponent", new object[]{"Level"}), "level")));
				UnityRuntimeServices.Update(enumerator1, i);
				Color color = new Color(0.3f, 0.4f, 0.6f);
				object levelTransform = UnityRuntimeServices.GetProperty(i, "transform");
				object levelRenderer = UnityRuntimeServices.GetProperty(levelTransform, "renderer");
				object levelMaterial = UnityRuntimeServices.GetProperty(levelRenderer, "material");
				RuntimeServices.SetProperty(levelMaterial, "color", color);
				// Writes the changed material back through renderer and transform, the chain the
				// late-bound getters read it from.
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(levelRenderer, "material", levelMaterial), new UnityRuntimeServices.MemberValueTypeChange(levelTransform, "renderer", levelRenderer), new UnityRuntimeServices.MemberValueTypeChange(i, "transform", levelTransform)});
				UnityRuntimeServices.Update(enumerator1, i);
			}
			else
			{
				Color white = Color.white;
				object levelTransform = UnityRuntimeServices.GetProperty(i, "transform");
				object levelRenderer = UnityRuntimeServices.GetProperty(levelTransform, "renderer");
				object levelMaterial = UnityRuntimeServices.GetProperty(levelRenderer, "material");
				RuntimeServices.SetProperty(levelMaterial, "color", white);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(levelRenderer, "material", levelMaterial), new UnityRuntimeServices.MemberValueTypeChange(levelTransform, "renderer", levelRenderer), new UnityRuntimeServices.MemberValueTypeChange(i, "transform", levelTransform)});
				UnityRuntimeServices.Update(enumerator1, i);
			}
		}
		// Ice tiles get the same test and colours as the jungle tiles above.
		enumerator2 = UnityRuntimeServices.GetEnumerator(iceLevels);
		for (;enumerator2.MoveNext();)
		{
			j = enumerator2.Current;
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(j, "transform"), "GetComponent", new object[]{"Level"}), "level"), PlayerPrefs.GetInt("MaxLevel"))))
			{
				print(RuntimeServices.InvokeBinaryOperator("op_Addition", "PLANE ", UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(j, "transform"), "GetComponent", new object[]{"Level"}), "level")));
				UnityRuntimeServices.Update(enumerator2, j);
				Color color = new Color(0.3f, 0.4f, 0.6f);
				object levelTransform = UnityRuntimeServices.GetProperty(j, "transform");
				object levelRenderer = UnityRuntimeServices.GetProperty(levelTransform, "renderer");
				object levelMaterial = UnityRuntimeServices.GetProperty(levelRenderer, "material");
				RuntimeServices.SetProperty(levelMaterial, "color", color);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(levelRenderer, "material", levelMaterial), new UnityRuntimeServices.MemberValueTypeChange(levelTransform, "renderer", levelRenderer), new UnityRuntimeServices.MemberValueTypeChange(j, "transform", levelTransform)});
				UnityRuntimeServices.Update(enumerator2, j);
			}
			else
			{
				Color white = Color.white;
				object levelTransform = UnityRuntimeServices.GetProperty(j, "transform");
				object levelRenderer = UnityRuntimeServices.GetProperty(levelTransform, "renderer");
				object levelMaterial = UnityRuntimeServices.GetProperty(levelRenderer, "material");
				RuntimeServices.SetProperty(levelMaterial, "color", white);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(levelRenderer, "material", levelMaterial), new UnityRuntimeServices.MemberValueTypeChange(levelTransform, "renderer", levelRenderer), new UnityRuntimeServices.MemberValueTypeChange(j, "transform", levelTransform)});
				UnityRuntimeServices.Update(enumerator2, j);
			}
		}
	}

	public virtual void Main()
	{
	}
}
