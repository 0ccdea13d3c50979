/*
 * Restarts the current scene when the player left-clicks an object named "Restart" that
 * scriptRaycast has picked. It restores normal time, turns off the camera's grayscale and vignette
 * effects, clears the menu and key flags, shows score and time again, and then reloads the loaded
 * level. Start caches the level manager component and both effects that Update later switches.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scriptRestartLevel : MonoBehaviour
{
	public object levelmanager;

	public object grayscale;

	public object vignette;

	public bool doWindow0;

	public object cam;

	public virtual void Start()
	{
		levelmanager = GameObject.Find("prefabLevelManager").transform.GetComponent("scriptLevelManager");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "GrayscaleEffect" }, typeof(MonoBehaviour));
		vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[1] { "Vignetting" }, typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
		// castedObject is checked for null before its name is read, and GetMouseButtonDown(0) is
		// true only in the frame the left button goes down.
		if (scriptRaycast.castedObject != null && Input.GetMouseButtonDown(0) && scriptRaycast.castedObject.transform.name == "Restart")
		{
			print("RESTART");
			// timeScale is global and carries into the reloaded scene, so it is set back to 1
			// before loading.
			Time.timeScale = 1f;
			RuntimeServices.SetProperty(grayscale, "enabled", false);
			RuntimeServices.SetProperty(vignette, "enabled", false);
			scriptPortal.hasKey = false;
			scriptRaycast.inMenu = false;
			RuntimeServices.SetProperty(levelmanager, "showScore", true);
			RuntimeServices.SetProperty(levelmanager, "showTime", true);
			scriptLevelManager.notInMenu = false;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
	}

	public virtual void Main()
	{
	}
}
