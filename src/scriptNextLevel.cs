/*
 * Waits for a left click on the raycast-hit object named "NextLevel", then loads the "Loading"
 * scene. Before leaving, it undoes the paused state: the time scale, the camera effects and the
 * static menu, key and checkpoint flags.
 */
using UnityEngine;

public class scriptNextLevel : MonoBehaviour {

	public object levelmanager;

	public object grayscale;
	public object vignette;

	public bool doWindow0;
	public object cam;
	public object PauseMenu;

	/// <summary>
	/// Start must run before any click, because Update casts the camera effect components looked up
	/// here to Behaviour.
	/// </summary>
	public virtual void Start (){
		levelmanager = GameObject.Find("prefabLevelManager").transform.GetComponent("scriptLevelManager");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		grayscale = ((GameObject)cam).transform.GetComponent("GrayscaleEffect");
		vignette = ((GameObject)cam).transform.GetComponent("Vignetting");

	}
	
	public virtual void Update (){

		if(scriptRaycast.castedObject != null){

			if(Input.GetMouseButtonDown(0) && scriptRaycast.castedObject.transform.name == "NextLevel"){
				
				Time.timeScale = 1;

				doWindow0 = false;
				((Behaviour)grayscale).enabled = false;
				((Behaviour)vignette).enabled = false;

				scriptPortal.hasKey = false;

				scriptRaycast.inMenu = false;
				scriptLevelManager.notInMenu = false;
				scriptPauseMenu.checkpoint = false;

				Application.LoadLevel("Loading");
			}
		}
	}
	
	public virtual void Main (){
	}
}
