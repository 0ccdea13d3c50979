/*
 * Handles a click on an object named MainMenu, as reported by scriptRaycast. It undoes in-game
 * state, namely the time scale, the grayscale and vignette effects, and the static key and menu
 * flags, before loading a main menu scene.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class scriptBackToMainMenu : MonoBehaviour
{
	public object levelmanager;
	public object grayscale;
	public object vignette;
	public object cam;

	public virtual void Start()
	{
		levelmanager = GameObject.Find("prefabLevelManager").transform.GetComponent("scriptLevelManager");
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		grayscale = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[]{"GrayscaleEffect"}, typeof(MonoBehaviour));
		vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(cam, "transform"), "GetComponent", new object[]{"Vignetting"}, typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
		if (scriptRaycast.castedObject != null && Input.GetMouseButtonDown(0) && (scriptRaycast.castedObject.transform as Transform).name == "MainMenu")
		{
			// Restores normal time, because the time scale carries over into the loaded scene.
			Time.timeScale = 1;
			RuntimeServices.SetProperty(grayscale, "enabled", false);
			RuntimeServices.SetProperty(vignette, "enabled", false);
			// These static flags outlive the scene, so they are cleared here for the next level.
			scriptPortal.hasKey = false;
			scriptRaycast.inMenu = false;
			scriptLevelManager.notInMenu = false;
			
			// Here the saved level preference picks the scene: 12 or below loads MainMenu2, and
			// anything above loads mainMenu.
			if (PlayerPrefs.GetInt("level") <= 12)
			{
				Application.LoadLevel("MainMenu2");
			}
			else {
				Application.LoadLevel("mainMenu");
			}
		}
	}
	public virtual void Main()
	{
	}
}
