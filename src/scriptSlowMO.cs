/*
 * Lets the player mark layer-8 objects with the primary button and then slow them with the
 * secondary button, on a budget of seconds that counts down each frame. Start gathers the layer-8
 * objects and the main camera. SlowMOObjectsYouClick adds the object in scriptRaycast.castedObject
 * to selectedObjects or removes it, spending or refunding numberOfClicks. Update then switches
 * each selected object between its normal and slowed state, chosen by its parent's tag or name,
 * and turns on the camera's "Vignetting" component while something is slowed. When timeLeft drops
 * below one second, Update restores every selected object, clears the selection and zeroes the
 * timer; SlowMOAll and SlowMOAllbutPlayer toggle a global or per-animation slowdown instead.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class scriptSlowMO : MonoBehaviour {
	
	
	/// <summary>
	/// Objects on layer 8, filled in Start; null when the scene has none, which the Fire1 check in
	/// Update guards against.
	/// </summary>
	public GameObject[] movingObjects;
	
	public dynamic cam;
	
	/// <summary>
	/// Fetched from the camera only on the paths that turn the effect on, so the paths that turn it
	/// off use whatever was stored last.
	/// </summary>
	public dynamic grayscale;
	
	public dynamic vignette;
	
	/// <summary>
	/// Transforms chosen for slow motion; x is the next free slot and j the index IsInArray last
	/// matched.
	/// </summary>
	public Array selectedObjects = new Array();
	private int i;
	private int j;
	private int x = 0;
	private int k;
	
	
	private int p;
	
	
	public bool slowmotionON = false;
	public dynamic animationSpeed;
	public dynamic timeFall;
	/// <summary>
	/// Selections still allowed: a pick spends one, deselecting refunds one, and a Fire2 press
	/// resets it to the remaining three-second blocks.
	/// </summary>
	public int numberOfClicks;
	/// <summary>
	/// Seconds of slow motion left; Fire2 snaps it down to a multiple of three.
	/// </summary>
	public float timeLeft;
	public float volume;
	
	
	private bool pillar = false;
	private bool pillarSlow = false;
	
	private dynamic pieces;
	
	private bool destructible = false;
	
	public AudioSource audioSourceTimeShift;
	public AudioClip timeShiftSound;
//////////////////////////////////////////START//////////////////////////////////
	public virtual void Start () {
		// Used only to look up the "Vignetting" component when slow motion starts.
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		movingObjects = FindGameObjectsWithLayer(8);
	}

/////////////////////////////UPDATE//////////////////////////////////////////////

	public virtual void Update () {
		// The effect ends once under one second is left, or at once when a press left no time.
		// slowmotionON is then cleared and timeLeft set to 0, so this branch runs only once.
		if (timeLeft < 1 && timeLeft >= 0 && slowmotionON == true) {
			print("STOP SLOWMO");
	
			// slowmotionON is reset inside the loop. With an empty selection it stays true, and
			// this branch runs again each frame.
			foreach (Transform a in selectedObjects) {
				slowmotionON = false;
				if (a.transform.parent.transform.tag == "Pressure") {
					animationSpeed = ((dynamic)a.transform.GetComponent("scriptPressurePuzzle")).animationSpeed;
				}
				if (a.transform.root.transform.tag == "MovingPlatform") {
					animationSpeed = ((dynamic)a.transform.GetComponent("scriptAnimSpeed")).animationSpeed;
				}
				if (a.transform.parent.transform.tag == "MovingPlatform" || a.transform.parent.transform.tag == "Pressure") {
					a.transform.animation[a.animation.clip.name].speed = animationSpeed;
					a.transform.animation.Play();
				}
				else if (a.transform.parent.transform.name == "Pillar") {
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).up = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).up1;
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).down = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).down1;
				}
				else if (a.transform.parent.transform.tag == "Destructible") {
					((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeBeforeFall = ((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeFall;
					foreach (Transform b in a.transform.parent.transform.FindChild("mesh")) {
						b.rigidbody.drag = 0;
						// This 204 grey is the unselected colour, while Color.grey marks a
						// selected object, so resetting to it shows the object as released.
						Color32 meshGrey = new Color32(204, 204, 204, 1);
						b.renderer.material.color = meshGrey;
					}
				}
				vignette.enabled = false;
				Color32 customGrey = new Color32(204, 204, 204, 1);
				a.transform.renderer.material.color = customGrey;

				// The cursors are reset so the next selection starts filling selectedObjects from
				// slot 0.
				j = 0;
				i = 0;
				x = 0;
			}
			selectedObjects.Clear();

			timeLeft = 0;
		}
		else if (slowmotionON == true && timeLeft >= 0) {
			print("1");
			// Time.deltaTime is scaled by Time.timeScale, so while SlowMOAll has slowed time this
			// timer also runs slower.
			timeLeft -= 1 * Time.deltaTime;
		}
   
		// Selection is locked while slow motion is on; clicks only count between effects.
		if (Input.GetButtonDown("Fire1") && slowmotionON == false && movingObjects != null) {
			SlowMOObjectsYouClick();
		}

		if (Input.GetButtonDown("Fire2") && timeLeft > 1) {
			print("2");
			foreach (Transform a in selectedObjects) {
				// Set true on each iteration, but the restore branches below set it false, so
				// after the loop it reflects the last object handled.
				slowmotionON = true;
				if (a.transform.parent.transform.tag == "Pressure") {
					animationSpeed = ((dynamic)a.transform.GetComponent("scriptPressurePuzzle")).animationSpeed;
				}
				
				if (a.transform.root.transform.tag == "MovingPlatform") {
					animationSpeed = ((dynamic)a.transform.GetComponent("scriptAnimSpeed")).animationSpeed;
				}

				print("SELOBJ: " + a.transform.name);
				print("SELOBJROOT: " + a.transform.parent.transform.name);
			  
				// Equal values mean the platform is not yet slowed, so two seconds are added to
				// its fall delay and its mesh pieces get drag 8; otherwise the two seconds are
				// taken back and drag reset.
				if (a.transform.parent.transform.tag == "Destructible" && ((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeBeforeFall == ((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeFall) {
					audioSourceTimeShift.PlayOneShot(timeShiftSound);
					destructible = true;
					((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeBeforeFall += 2;
					foreach (Transform b in a.transform.parent.transform.FindChild("mesh")) {
						b.rigidbody.drag = 8;
					}
					vignette = cam.transform.GetComponent("Vignetting");
					vignette.enabled = true;
				
					vignette.intensity = 5;
					vignette.blur = 2;
				}
				else if (a.transform.parent.transform.tag == "Destructible") {
					print("TIMEFALL2");
					destructible = false;
					((dynamic)a.transform.GetComponent("scriptDestructPlatform")).timeBeforeFall -= 2;
					foreach (Transform b in a.transform.parent.transform.FindChild("mesh")) {
						b.rigidbody.drag = 0;
						Color32 customGrey = new Color32(204, 204, 204, 1);
						b.renderer.material.color = customGrey;
					}
					slowmotionON = false;
					vignette.enabled = false;
					j = 0;
					i = 0;
					x = 0;
				}

				// Each pillar carries a component named "script" plus its own name; when up and
				// down still match their up1 and down1 originals both are halved, for example down
				// 4 becomes 2, otherwise both are restored.
				if (a.transform.parent.transform.name == "Pillar" && ((dynamic)a.transform.GetComponent("script" + a.transform.name)).down == ((dynamic)a.transform.GetComponent("script" + a.transform.name)).down1 && ((dynamic)a.transform.GetComponent("script" + a.transform.name)).up == ((dynamic)a.transform.GetComponent("script" + a.transform.name)).up1) {
					audioSourceTimeShift.PlayOneShot(timeShiftSound);
					print("PILLAR");
					pillar = true;
					pillarSlow = true;
					dynamic downPlusPillar = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).down;
					downPlusPillar = downPlusPillar / 2;
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).down = downPlusPillar;
					dynamic upPlusPillar = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).up;
					upPlusPillar = upPlusPillar / 2;
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).up = upPlusPillar;
					vignette = cam.transform.GetComponent("Vignetting");
					vignette.enabled = true;
			
					vignette.intensity = 5;
					vignette.blur = 2;
				}
				else if (a.transform.parent.transform.name == "Pillar") {
					print("PILLAR2");
					slowmotionON = false;
					pillar = false;
					pillarSlow = false;
					vignette.enabled = false;

					Color32 customGrey = new Color32(204, 204, 204, 1);
					a.transform.renderer.material.color = customGrey;
				
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).up = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).up1;
					((dynamic)a.transform.GetComponent("script" + a.transform.name)).down = ((dynamic)a.transform.GetComponent("script" + a.transform.name)).down1;
					j = 0;
					i = 0;
					x = 0;
				}

				// An animation at its normal speed is slowed to half minus 0.2, so animationSpeed
				// 1 gives 0.3 and 2 gives 0.8; any other speed counts as already slowed and is
				// restored.
				if ((a.transform.parent.transform.tag == "MovingPlatform" || a.transform.parent.transform.tag == "Pressure") && a.transform.animation[a.animation.clip.name].speed == animationSpeed) {
					audioSourceTimeShift.PlayOneShot(timeShiftSound);
					p = 0;
					print("3");
					a.transform.animation[a.animation.clip.name].speed = (animationSpeed / 2) - 0.2f;
					print(" ANim NAme " + a.animation.clip.name);
					print("slowMO speed: " + animationSpeed);
					print("ANIMSPEED: " + a.transform.animation[a.animation.clip.name].speed);
					a.transform.animation.Play();
			
					vignette = cam.transform.GetComponent("Vignetting");
					vignette.enabled = true;
			
					vignette.intensity = 5;
					vignette.blur = 2;
				}
				else if (a.transform.parent.transform.tag == "MovingPlatform" || a.transform.parent.transform.tag == "Pressure") {
					print("4");
					slowmotionON = false;
           
					a.transform.animation[a.animation.clip.name].speed = animationSpeed;

					vignette = cam.transform.GetComponent("Vignetting");
					a.transform.animation.Play();
					vignette.enabled = false;

					Color32 customGrey = new Color32(204, 204, 204, 1);
					a.transform.renderer.material.color = customGrey;
					j = 0;
					i = 0;
					x = 0;
				}
			}

			// Each press costs one three-second block: 10.5 becomes 9 with three clicks, 4 becomes
			// 3 with one, and 2.5 becomes 0, which makes the end branch fire next frame; exact
			// values 3, 6, 9 or 12 and above fall through every case and stay unchanged.
			if (timeLeft > 9 && timeLeft < 12) {
				timeLeft = 9;
				numberOfClicks = 3;
			}
			else if (timeLeft > 6 && timeLeft < 9) {
				timeLeft = 6;
				numberOfClicks = 2;
			}
			else if (timeLeft > 3 && timeLeft < 6) {
				timeLeft = 3;
				numberOfClicks = 1;
			}
			else if (timeLeft < 3) {
				timeLeft = 0;
				numberOfClicks = 0;
			}

			// The selection is kept only if the last object handled was slowed, so a press that
			// restores it also releases the selection.
			if (slowmotionON == false) {
				selectedObjects.Clear();
			}
		}
	}

	public virtual void SlowMOAll ()
	{
		// Any time scale other than 1 is treated as slowed and set back to 1.
		if (Time.timeScale == 1) {
			Time.timeScale = 0.3f;
			vignette = cam.transform.GetComponent("Vignetting");
			vignette.enabled = true;
			vignette.intensity = 5;
			vignette.blur = 2;
		} else {
			Time.timeScale = 1.0f;
			vignette.enabled = false;
		}
		// Scaling the physics step with the time scale keeps the same number of physics steps per
		// slowed second: 0.3 gives 0.006.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}

	public virtual void SlowMOAllbutPlayer ()
	{
		foreach (GameObject movingObject in movingObjects) {
			// Speeds toggle between 1 and 0.3, and the vignette follows each object in turn, so
			// its final state matches the last object in movingObjects.
			if (movingObject.transform.animation[movingObject.animation.clip.name].speed == 1) {
				movingObject.transform.animation[movingObject.animation.clip.name].speed = 0.3f;
				movingObject.transform.animation.Play();
				vignette = cam.transform.GetComponent("Vignetting");
				vignette.enabled = true;
				vignette.intensity = 5;
				vignette.blur = 2;
			} else {
				movingObject.transform.animation[movingObject.animation.clip.name].speed = 1;
				movingObject.transform.animation.Play();
				vignette.enabled = false;
			}
		}
	}

	public virtual void SlowMOObjectsYouClick ()
	{
		foreach (GameObject movingObject in movingObjects) {

			// Objects are matched by name, so two layer-8 objects with the same name count as one
			// selection; the first match acts and ends the search.
			if (movingObject != null && scriptRaycast.castedObject != null && scriptRaycast.castedObject.transform.name == movingObject.transform.name) {
				// IsInArray leaves the matched index in j, which RemoveAt uses below.
				if (IsInArray(movingObject.transform) == true) {
					if (scriptRaycast.castedObject.transform.parent.transform.tag == "Destructible") {
						foreach (Transform b in scriptRaycast.castedObject.transform.parent.transform.FindChild("mesh")) {
							print(b);
							Color customGrey = new Color32(204, 204, 204, 1);
							b.renderer.material.color = customGrey;
						}
					}
					movingObject.transform.renderer.material.color = new Color32(204, 204, 204, 1);
					numberOfClicks++;
					selectedObjects.RemoveAt(j);
					// x steps back one slot so the next pick fills the end of the shortened list.
					x--;
					j = 0;
					i = 0;
				} else if (numberOfClicks != 0) {
          
					if (scriptRaycast.castedObject.transform.parent.transform.tag == "Destructible") {
						foreach (Transform b in scriptRaycast.castedObject.transform.parent.transform.FindChild("mesh")) {
							print(b);
							Color customGrey = Color.grey;
							b.renderer.material.color = customGrey;
						}
					}
					scriptRaycast.castedObject.transform.renderer.material.color = Color.grey;
					// The new pick goes into slot x, the count of current selections.
					selectedObjects[x] = scriptRaycast.castedObject.transform;
					numberOfClicks--;
					x++;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Compares by name, not by reference; on a match i is not reset, so callers must zero it, as
	/// the deselect path does.
	/// </summary>
	public virtual bool IsInArray (Transform hit2) {
		foreach (Transform a in selectedObjects) {
			if (hit2.name == a.transform.name) {
				// i counts the entries checked so far, so j gets the position of the match.
				j = i;
				return true;
			}
			i++;
		}
		i = 0;
		j = 0;
		return false;
	}

	public virtual GameObject[] FindGameObjectsWithLayer (int layer) {
		var goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		var goList = new List<GameObject>();
		for (var i = 0; i < goArray.Length; i++) {
			if (goArray[i].layer == layer) {
				goList.Add(goArray[i]);
				print(goArray[i]);
			}
		}
		// Returns null rather than an empty array when nothing is on the layer.
		if (goList.Count == 0) {
			return null;
		}
		return goList.ToArray();
	}
}
