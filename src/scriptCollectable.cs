/*
 * Handles a pickup. When the Player enters its trigger, the parent object flies toward a point one
 * unit above the player at 8 units per second. DestroyGO runs time seconds later. It applies the
 * effect of the first set flag in order: gold key, silver key, collectable points, pocket watch,
 * diamond points. It then stops the listed particle emitters and destroys the parent.
 */
using System;
using UnityEngine;

 [System.Serializable]
public class scriptCollectable : MonoBehaviour
{
	public GameObject[] particles;
	public float time;
	public object score;
	private GameObject player;
	private bool follow;
	public bool goldKey;
	public bool silverKey;
	public bool collectable;
	public object levelmanager;
	public bool poketWatch;
	public bool diamond;
	public float volume;
	public object EndLevelGUI;
	/// <summary>
	/// Shared by all collectables. It becomes true once a pocket watch is picked up.
	/// </summary>
	public static bool showWatch;
	static scriptCollectable () {
		showWatch = false;
	}
	
	public scriptCollectable(){
		time = 0.2f;
	}
	
	public virtual void Start (){
		if (GameObject.Find("prefabLevelManager")) {
                levelmanager = GameObject.Find("prefabLevelManager");
                score = (levelmanager as GameObject).GetComponent("scriptLevelManager");
        }
		
		EndLevelGUI = GameObject.Find("prefabEndLevelGUI");
        
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		if (other.tag == "Player") {
			player = other.gameObject;
			follow = true;
			// Each Player entry schedules its own call, so entering twice before the delay ends
			// schedules two.
			Invoke("DestroyGO", time);
		}
	}
	
	public virtual void Update (){
		if (follow) {
			Vector3 target;
			target = player.transform.position;
			target.y = target.y + 1;
			// vector kamor żelimo iti
			if (Vector3.Distance(target, transform.parent.transform.position) !=
			    0) {
				transform.parent.transform.LookAt(target); // obrnemo se v smeri
				transform.parent.transform.Translate(Vector3.forward * 8 * Time.deltaTime);
			}
		}
	}
	
	// Destroy korouska
	public virtual void DestroyGO (){
		follow = false;
		// The flags are tested in this order and only the first set one applies. silverKey does
		// nothing besides the shared cleanup.
		if (goldKey) {
			AudioSource.PlayClipAtPoint(audio.clip, player.transform.position, volume);
			print("KEY"+scriptPortal.hasKey);
			scriptPortal.hasKey = true;
		}
		else if (silverKey) {
		}
		else if (collectable) {
			AudioSource.PlayClipAtPoint(audio.clip, transform.position, volume);
			if ((levelmanager as GameObject)) { //za točke!!
				// A collectable adds 10 points. Without a level manager it prints a message
				// instead.
				UnityScript.Lang.UnityRuntimeServices.Invoke(score, "setScore", new object[] { 10 }, typeof(MonoBehaviour));
			}
			else
				print("VSTAVI LEVEL MANAGER V SCENO!!!!!!!!!!!!!");
		}
		else if (poketWatch) {
			AudioSource.PlayClipAtPoint(audio.clip, transform.position, volume);
			(player.transform.GetComponent("scriptSlowMO") as dynamic).numberOfClicks += 1;
			(player.transform.GetComponent("scriptSlowMO") as dynamic).timeLeft += 3;
			
			// Requires prefabEndLevelGUI to have been found in Start, with a SlowMoGUI child.
			GameObject slomo = (EndLevelGUI as GameObject).transform.Find("SlowMoGUI").gameObject;
		
			slomo.active = true;
			showWatch = true;
			slomo.SetActiveRecursively(true);
		}
		else if (diamond) {
			AudioSource.PlayClipAtPoint(audio.clip, transform.position, volume);
			// A diamond adds 50 points, and nothing happens when no level manager was found.
			if ((levelmanager as GameObject))
				UnityScript.Lang.UnityRuntimeServices.Invoke(score, "setScore", new object[] { 50 }, typeof(MonoBehaviour));
		}
		if (particles != null) {
			foreach (GameObject particle in particles) {
				particle.particleEmitter.emit = false;
			}
		}
		Destroy(transform.parent.gameObject);
	}
}
