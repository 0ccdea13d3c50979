using System;
using System.IO;
using System.Xml.Serialization;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// The checkpoint, on the level manager. Save keeps the level's state in UserData, serialized as XML under the
/// "save_load" preference; Load puts it back, the countdown going on from the saved seconds.
/// </summary>
[Serializable]
public class save_load : MonoBehaviour
{
	public virtual void Save()
	{
		scriptLevelManager levelManager = GetComponent<scriptLevelManager>();
		scriptSlowMO slowMO = levelManager.player.GetComponent<scriptSlowMO>();
		Vector3 camera = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
		UserData data = new UserData();
		data._iUser.x = levelManager.player.position.x;
		data._iUser.y = levelManager.player.position.y;
		data._iUser.z = levelManager.player.position.z;
		data._iUser.camX = camera.x;
		data._iUser.camY = camera.y;
		data._iUser.camZ = camera.z;
		data._iUser.restSeconds = levelManager.restSeconds;
		data._iUser.score = RuntimeServices.UnboxInt32(levelManager.score);
		data._iUser.hasKey = scriptPortal.hasKey;
		data._iUser.numberOfClicks = slowMO.numberOfClicks;
		data._iUser.slowTimeLeft = (int)slowMO.timeLeft;
		data._iUser.showWatch = scriptCollectable.showWatch;
		data._iUser.name = Application.loadedLevelName;
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(UserData)).Serialize(writer, data);
		PlayerPrefs.SetString("save_load", writer.ToString());
	}

	public virtual void Load()
	{
		if (!PlayerPrefs.HasKey("save_load"))
		{
			return;
		}
		StringReader reader = new StringReader(PlayerPrefs.GetString("save_load"));
		DemoData saved = ((UserData)new XmlSerializer(typeof(UserData)).Deserialize(reader))._iUser;
		scriptLevelManager levelManager = GetComponent<scriptLevelManager>();
		scriptSlowMO slowMO = levelManager.player.GetComponent<scriptSlowMO>();
		levelManager.player.position = new Vector3(saved.x, saved.y, saved.z);
		GameObject.FindGameObjectWithTag("MainCamera").transform.position = new Vector3(saved.camX, saved.camY, saved.camZ);
		// The level manager counts restSeconds down from countDownSeconds, so both move by the same amount.
		levelManager.countDownSeconds += (int)saved.restSeconds - levelManager.restSeconds;
		levelManager.restSeconds = (int)saved.restSeconds;
		levelManager.score = saved.score;
		scriptPortal.hasKey = saved.hasKey;
		slowMO.numberOfClicks = saved.numberOfClicks;
		slowMO.timeLeft = saved.slowTimeLeft;
		scriptCollectable.showWatch = saved.showWatch;
	}
}
