/*
 * Fills a level-select screen with saved results when the scene starts. Start reads an integer
 * score and an integer star count from PlayerPrefs for each of 24 levels. It writes the score into
 * that level's TextMesh as "Highscore: " followed by the number, and switches on as many of that
 * TextMesh's first three child objects as the star count says. Nothing is cached or written back,
 * and the values are read only in Start, so a value saved later in the same scene shows only when
 * a new instance of this component starts. Each level is handled by its own copied block, and
 * every block has the same shape.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class scriptGetScores : MonoBehaviour
{
	/// <summary>
	/// One label per level, in field order: highscore1 shows level 1 and highscore24 shows level
	/// 24. Each must be assigned in the Inspector, because Start dereferences every one without a
	/// null check. Each also needs at least three child transforms, which Start turns on by index
	/// 0, 1 and 2 as star markers.
	/// </summary>
	public TextMesh highscore1;
	public TextMesh highscore2;
	public TextMesh highscore3;
	public TextMesh highscore4;
	public TextMesh highscore5;
	public TextMesh highscore6;
	public TextMesh highscore7;
	public TextMesh highscore8;
	public TextMesh highscore9;
	public TextMesh highscore10;
	public TextMesh highscore11;
	public TextMesh highscore12;
	public TextMesh highscore13;
	public TextMesh highscore14;
	public TextMesh highscore15;
	public TextMesh highscore16;
	public TextMesh highscore17;
	public TextMesh highscore18;
	public TextMesh highscore19;
	public TextMesh highscore20;
	public TextMesh highscore21;
	public TextMesh highscore22;
	public TextMesh highscore23;
	/// <summary>
	/// Nothing loops over these fields, so adding a level means adding a field here and a copied
	/// block in Start whose key strings match the ones the scores are saved under.
	/// </summary>
	public TextMesh highscore24;
	
	/// <summary>
	/// Runs before Start but does nothing; all loading happens in Start.
	/// </summary>
	public virtual void Awake()
	{
	}
	
	/// <summary>
	/// Unity calls this once, after Awake and before the component's first frame. The blocks run in
	/// level order, so an exception in one block, such as a missing label or a missing child, stops
	/// every later level from being filled.
	/// </summary>
	public virtual void Start()
	{
		// The key is built by joining "Level 1" and "highscore", which gives "Level 1highscore"
		// with a space, while the star key below has no space ("Level1Stars"). Whatever stores
		// these values has to use exactly these spellings. GetInt returns 0 for a key that was
		// never saved, so an unplayed level reads "Highscore: 0".
		highscore1.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 1", "highscore")));
		// The star count is read again in each branch instead of being stored once, and the chain
		// acts only on the values 1, 2 or 3. Any other value, including the default 0 for an
		// unsaved key, matches no branch and leaves all three markers in whatever state the scene
		// gave them.
		if (PlayerPrefs.GetInt("Level1Stars") == 1)
		{
			// Setting active on a child transform switches that child's GameObject. Markers are
			// only ever switched on in this method, never off, so a marker that is already active
			// in the scene stays visible whatever the saved count is. Example: a saved count of 1
			// turns on child 0 only.
			highscore1.transform.GetChild(0).active = true;
		}
		else
		{
			// A count of 2 turns on children 0 and 1 and leaves child 2 as the scene had it.
			if (PlayerPrefs.GetInt("Level1Stars") == 2)
			{
				highscore1.transform.GetChild(0).active = true;
				highscore1.transform.GetChild(1).active = true;
			}
			else
			{
				// A count of 3 turns on all three children. A count of 4 or more fails all three
				// tests, so this code shows no marker for it.
				if (PlayerPrefs.GetInt("Level1Stars") == 3)
				{
					highscore1.transform.GetChild(0).active = true;
					highscore1.transform.GetChild(1).active = true;
					highscore1.transform.GetChild(2).active = true;
				}
			}
		}
		// Level 2 repeats the level 1 pattern with the keys "Level 2highscore" and "Level2Stars".
		// Each later block changes only the number inside both keys and the field it writes.
		highscore2.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 2", "highscore")));
		// Each block makes two to four GetInt calls: one for the score, then one, two or three
		// star reads depending on how far the chain gets. A count of 2 stops after the second
		// read, while 3 or any unmatched value needs all three.
		if (PlayerPrefs.GetInt("Level2Stars") == 1)
		{
			highscore2.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level2Stars") == 2)
			{
				highscore2.transform.GetChild(0).active = true;
				highscore2.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level2Stars") == 3)
				{
					highscore2.transform.GetChild(0).active = true;
					highscore2.transform.GetChild(1).active = true;
					highscore2.transform.GetChild(2).active = true;
				}
			}
		}
		highscore3.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 3", "highscore")));
		if (PlayerPrefs.GetInt("Level3Stars") == 1)
		{
			highscore3.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level3Stars") == 2)
			{
				highscore3.transform.GetChild(0).active = true;
				highscore3.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level3Stars") == 3)
				{
					highscore3.transform.GetChild(0).active = true;
					highscore3.transform.GetChild(1).active = true;
					highscore3.transform.GetChild(2).active = true;
				}
			}
		}
		// Level 4 keeps the same rule of a space in the score key and none in the star key: "Level
		// 4highscore" and "Level4Stars".
		highscore4.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 4", "highscore")));
		if (PlayerPrefs.GetInt("Level4Stars") == 1)
		{
			highscore4.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level4Stars") == 2)
			{
				highscore4.transform.GetChild(0).active = true;
				highscore4.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level4Stars") == 3)
				{
					highscore4.transform.GetChild(0).active = true;
					highscore4.transform.GetChild(1).active = true;
					highscore4.transform.GetChild(2).active = true;
				}
			}
		}
		highscore5.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 5", "highscore")));
		if (PlayerPrefs.GetInt("Level5Stars") == 1)
		{
			highscore5.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level5Stars") == 2)
			{
				highscore5.transform.GetChild(0).active = true;
				highscore5.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level5Stars") == 3)
				{
					highscore5.transform.GetChild(0).active = true;
					highscore5.transform.GetChild(1).active = true;
					highscore5.transform.GetChild(2).active = true;
				}
			}
		}
		// The label text is set before the star chain runs, so a label still shows its score even
		// if a child lookup in its own block fails afterwards.
		highscore6.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 6", "highscore")));
		if (PlayerPrefs.GetInt("Level6Stars") == 1)
		{
			highscore6.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level6Stars") == 2)
			{
				highscore6.transform.GetChild(0).active = true;
				highscore6.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level6Stars") == 3)
				{
					highscore6.transform.GetChild(0).active = true;
					highscore6.transform.GetChild(1).active = true;
					highscore6.transform.GetChild(2).active = true;
				}
			}
		}
		highscore7.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 7", "highscore")));
		if (PlayerPrefs.GetInt("Level7Stars") == 1)
		{
			highscore7.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level7Stars") == 2)
			{
				highscore7.transform.GetChild(0).active = true;
				highscore7.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level7Stars") == 3)
				{
					highscore7.transform.GetChild(0).active = true;
					highscore7.transform.GetChild(1).active = true;
					highscore7.transform.GetChild(2).active = true;
				}
			}
		}
		highscore8.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 8", "highscore")));
		if (PlayerPrefs.GetInt("Level8Stars") == 1)
		{
			highscore8.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level8Stars") == 2)
			{
				highscore8.transform.GetChild(0).active = true;
				highscore8.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level8Stars") == 3)
				{
					highscore8.transform.GetChild(0).active = true;
					highscore8.transform.GetChild(1).active = true;
					highscore8.transform.GetChild(2).active = true;
				}
			}
		}
		highscore9.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 9", "highscore")));
		if (PlayerPrefs.GetInt("Level9Stars") == 1)
		{
			highscore9.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level9Stars") == 2)
			{
				highscore9.transform.GetChild(0).active = true;
				highscore9.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level9Stars") == 3)
				{
					highscore9.transform.GetChild(0).active = true;
					highscore9.transform.GetChild(1).active = true;
					highscore9.transform.GetChild(2).active = true;
				}
			}
		}
		// Two-digit levels build their keys the same way: "Level 10" joined with "highscore" gives
		// "Level 10highscore", and the star key is "Level10Stars".
		highscore10.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 10", "highscore")));
		if (PlayerPrefs.GetInt("Level10Stars") == 1)
		{
			highscore10.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level10Stars") == 2)
			{
				highscore10.transform.GetChild(0).active = true;
				highscore10.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level10Stars") == 3)
				{
					highscore10.transform.GetChild(0).active = true;
					highscore10.transform.GetChild(1).active = true;
					highscore10.transform.GetChild(2).active = true;
				}
			}
		}
		highscore11.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 11", "highscore")));
		if (PlayerPrefs.GetInt("Level11Stars") == 1)
		{
			highscore11.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level11Stars") == 2)
			{
				highscore11.transform.GetChild(0).active = true;
				highscore11.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level11Stars") == 3)
				{
					highscore11.transform.GetChild(0).active = true;
					highscore11.transform.GetChild(1).active = true;
					highscore11.transform.GetChild(2).active = true;
				}
			}
		}
		highscore12.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 12", "highscore")));
		if (PlayerPrefs.GetInt("Level12Stars") == 1)
		{
			highscore12.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level12Stars") == 2)
			{
				highscore12.transform.GetChild(0).active = true;
				highscore12.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level12Stars") == 3)
				{
					highscore12.transform.GetChild(0).active = true;
					highscore12.transform.GetChild(1).active = true;
					highscore12.transform.GetChild(2).active = true;
				}
			}
		}
		highscore13.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 13", "highscore")));
		if (PlayerPrefs.GetInt("Level13Stars") == 1)
		{
			highscore13.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level13Stars") == 2)
			{
				highscore13.transform.GetChild(0).active = true;
				highscore13.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level13Stars") == 3)
				{
					highscore13.transform.GetChild(0).active = true;
					highscore13.transform.GetChild(1).active = true;
					highscore13.transform.GetChild(2).active = true;
				}
			}
		}
		// Stars and score are read from separate keys and never checked against each other, so a
		// level can show a high score with no markers, or markers with a score of 0.
		highscore14.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 14", "highscore")));
		if (PlayerPrefs.GetInt("Level14Stars") == 1)
		{
			highscore14.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level14Stars") == 2)
			{
				highscore14.transform.GetChild(0).active = true;
				highscore14.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level14Stars") == 3)
				{
					highscore14.transform.GetChild(0).active = true;
					highscore14.transform.GetChild(1).active = true;
					highscore14.transform.GetChild(2).active = true;
				}
			}
		}
		highscore15.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 15", "highscore")));
		if (PlayerPrefs.GetInt("Level15Stars") == 1)
		{
			highscore15.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level15Stars") == 2)
			{
				highscore15.transform.GetChild(0).active = true;
				highscore15.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level15Stars") == 3)
				{
					highscore15.transform.GetChild(0).active = true;
					highscore15.transform.GetChild(1).active = true;
					highscore15.transform.GetChild(2).active = true;
				}
			}
		}
		highscore16.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 16", "highscore")));
		if (PlayerPrefs.GetInt("Level16Stars") == 1)
		{
			highscore16.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level16Stars") == 2)
			{
				highscore16.transform.GetChild(0).active = true;
				highscore16.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level16Stars") == 3)
				{
					highscore16.transform.GetChild(0).active = true;
					highscore16.transform.GetChild(1).active = true;
					highscore16.transform.GetChild(2).active = true;
				}
			}
		}
		highscore17.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 17", "highscore")));
		if (PlayerPrefs.GetInt("Level17Stars") == 1)
		{
			highscore17.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level17Stars") == 2)
			{
				highscore17.transform.GetChild(0).active = true;
				highscore17.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level17Stars") == 3)
				{
					highscore17.transform.GetChild(0).active = true;
					highscore17.transform.GetChild(1).active = true;
					highscore17.transform.GetChild(2).active = true;
				}
			}
		}
		highscore18.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 18", "highscore")));
		if (PlayerPrefs.GetInt("Level18Stars") == 1)
		{
			highscore18.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level18Stars") == 2)
			{
				highscore18.transform.GetChild(0).active = true;
				highscore18.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level18Stars") == 3)
				{
					highscore18.transform.GetChild(0).active = true;
					highscore18.transform.GetChild(1).active = true;
					highscore18.transform.GetChild(2).active = true;
				}
			}
		}
		highscore19.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 19", "highscore")));
		if (PlayerPrefs.GetInt("Level19Stars") == 1)
		{
			highscore19.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level19Stars") == 2)
			{
				highscore19.transform.GetChild(0).active = true;
				highscore19.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level19Stars") == 3)
				{
					highscore19.transform.GetChild(0).active = true;
					highscore19.transform.GetChild(1).active = true;
					highscore19.transform.GetChild(2).active = true;
				}
			}
		}
		// Every block writes only its own field and its own children, so the order of the blocks
		// matters only for how far filling gets if an earlier block throws.
		highscore20.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 20", "highscore")));
		if (PlayerPrefs.GetInt("Level20Stars") == 1)
		{
			highscore20.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level20Stars") == 2)
			{
				highscore20.transform.GetChild(0).active = true;
				highscore20.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level20Stars") == 3)
				{
					highscore20.transform.GetChild(0).active = true;
					highscore20.transform.GetChild(1).active = true;
					highscore20.transform.GetChild(2).active = true;
				}
			}
		}
		highscore21.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 21", "highscore")));
		if (PlayerPrefs.GetInt("Level21Stars") == 1)
		{
			highscore21.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level21Stars") == 2)
			{
				highscore21.transform.GetChild(0).active = true;
				highscore21.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level21Stars") == 3)
				{
					highscore21.transform.GetChild(0).active = true;
					highscore21.transform.GetChild(1).active = true;
					highscore21.transform.GetChild(2).active = true;
				}
			}
		}
		highscore22.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 22", "highscore")));
		if (PlayerPrefs.GetInt("Level22Stars") == 1)
		{
			highscore22.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level22Stars") == 2)
			{
				highscore22.transform.GetChild(0).active = true;
				highscore22.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level22Stars") == 3)
				{
					highscore22.transform.GetChild(0).active = true;
					highscore22.transform.GetChild(1).active = true;
					highscore22.transform.GetChild(2).active = true;
				}
			}
		}
		highscore23.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 23", "highscore")));
		if (PlayerPrefs.GetInt("Level23Stars") == 1)
		{
			highscore23.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level23Stars") == 2)
			{
				highscore23.transform.GetChild(0).active = true;
				highscore23.transform.GetChild(1).active = true;
			}
			else
			{
				if (PlayerPrefs.GetInt("Level23Stars") == 3)
				{
					highscore23.transform.GetChild(0).active = true;
					highscore23.transform.GetChild(1).active = true;
					highscore23.transform.GetChild(2).active = true;
				}
			}
		}
		// Level 24 is the last block, so a level numbered above 24 has no label and is never
		// shown, even if keys for it are saved.
		highscore24.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Highscore: ", PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level 24", "highscore")));
		if (PlayerPrefs.GetInt("Level24Stars") == 1)
		{
			highscore24.transform.GetChild(0).active = true;
		}
		else
		{
			if (PlayerPrefs.GetInt("Level24Stars") == 2)
			{
				highscore24.transform.GetChild(0).active = true;
				highscore24.transform.GetChild(1).active = true;
			}
			else
			{
				// This is the last star test in the method; after it Start returns, and no later
				// code resets or re-reads these markers.
				if (PlayerPrefs.GetInt("Level24Stars") == 3)
				{
					highscore24.transform.GetChild(0).active = true;
					highscore24.transform.GetChild(1).active = true;
					highscore24.transform.GetChild(2).active = true;
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
