/*
 * Drives the scene named "Level 3" through a test host and checks the level manager, pickups,
 * exits, end-of-level screen and pause menu by stepping simulated time and reading drawn GUI text,
 * PlayerPrefs and static flags. The constructor loads the scene and then BuildLevel recreates the
 * player, camera, manager and end-level GUI objects the scripts look up. Each test adds only the
 * extra objects it needs (portal, door, buttons, checkpoint sphere) through small builders. Tests
 * that reload a scene must call BuildLevel again, because the fields then point at destroyed
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	GameObject player, camera, endGUI;
	scriptLevelManager manager;

	public LevelTests()
	{
		// The load must be followed by a host step before building, so the new objects belong to
		// the loaded scene rather than the previous one.
		Application.LoadLevel("Level 3");
		Host.Step();
		BuildLevel();
	}

	/// <summary>The level scene as the host builds it on every load.</summary>
	void BuildLevel()
	{
		player = Player();
		camera = MainCamera();
		manager = LevelManager(player);
		endGUI = Obj("prefabEndLevelGUI");
		GameObject panel = Obj("GUI", Vector3.zero, endGUI.transform);
		Clips(Obj("PointLight", Vector3.zero, panel.transform), "animPointLight");
		foreach (string name in new[] { "Score", "TimeBonus", "FinalScore", "Highscore", "Checkpoint", "SlowMoGUI" })
			Obj(name, Vector3.zero, endGUI.transform);
		foreach (string name in new[] { "ScoreNumber", "TimeBonusNumber", "FinalScoreNumber" })
			Obj(name, Vector3.zero, endGUI.transform).AddComponent<TextMesh>();
		foreach (string name in new[] { "Star1", "Star2", "Star3" })
			Obj("Shine", Vector3.zero, Obj(name, Vector3.zero, endGUI.transform).transform);
		foreach (Transform child in endGUI.transform)
			if (child.name != "GUI") child.gameObject.SetActiveRecursively(false);
		foreach (Transform child in panel.transform) child.gameObject.SetActive(false);
		// The GUI camera sits at y = -20 and carries its own tag, apart from the main camera.
		Obj("CameraGUI", new Vector3(0, -20, 0), null, "CameraGUI").AddComponent<Camera>();
	}

	static scriptPauseMenu PauseMenu() => Obj("prefabPauseMenu").AddComponent<scriptPauseMenu>();

	/// <summary>
	/// Reads activeSelf rather than activeInHierarchy, so a child counts as shown even when its
	/// parent is inactive.
	/// </summary>
	static bool Shown(GameObject gui, string child) => gui.transform.Find(child).gameObject.activeSelf;
	string Text(string child) => endGUI.transform.Find(child).GetComponent<TextMesh>().text;

	[Fact]
	public void PointsAddUpAfterTheComboWindow()
	{
		// Points are credited only after a two-second window. At 1.9 s the score is still 0, and
		// by 2.1 s it is 10.
		Host.Step();
		manager.StartCoroutine(manager.setScore(10));
		Host.Run(1.9f);
		Assert.Equal(0, manager.score);
		Host.Run(0.2f);
		Assert.Equal(10, manager.score);
		Assert.True(Drawn("Score 10"));
		manager.StartCoroutine(manager.setScore(10));
		Host.Run(1);
		// A second and third award inside one window form a combo. The 10 and 20 (30) are doubled
		// to 60, so the score goes from 10 to 70 when the window closes.
		manager.StartCoroutine(manager.setScore(20));
		Host.Step();
		Assert.True(Drawn("Combo x2"));
		Host.Run(1.9f);
		Assert.Equal(10, manager.score);
		Host.Run(0.2f);
		Assert.Equal(70, manager.score);
		// Clearing showScore stops the score label from being drawn, though the score itself stays
		// 70.
		manager.showScore = false;
		Host.Step();
		Assert.False(Drawn("Score 70"));
	}

	[Fact]
	public void TheCountdownTurnsRedAndRingsAtZero()
	{
		manager.countDownSeconds = 125;
		Host.Run(0.1f);
		// 125 seconds are formatted as minutes:seconds, 02:05.
		Assert.True(Drawn("02:05"));
		Assert.Contains(GUI.Drawn, c => c.kind == "Window" && c.text == "Level 3");
		// The "Level 3" title window is gone after about two seconds.
		Host.Run(2);
		Assert.DoesNotContain(GUI.Drawn, c => c.kind == "Window");
		manager.countDownSeconds = 3;
		Host.Run(0.6f);
		// With 3 seconds left the warning sound is already playing by 0.6 s, and its source is
		// moved to the player.
		Assert.True(manager.audio.isPlaying);
		Assert.Equal(player.transform.position, manager.audio.transform.position);
		Host.Run(1);
		Assert.True(Drawn("00:01"));
		Assert.Equal(Color.red, manager.timeStyle.normal.textColor);
	}

	[Fact]
	public void OnlyAHigherScoreIsSaved()
	{
		// The key joins the scene name and "highscore" with no separator.
		PlayerPrefs.SetInt("Level 3highscore", 300);
		Host.Step();
		// HighScore is called through the UnityScript runtime's dynamic invoke rather than a typed
		// call.
		UnityScript.Lang.UnityRuntimeServices.Invoke(manager, "HighScore", new object[] { 250.4f }, typeof(MonoBehaviour));
		// 250.4 does not beat the stored 300, so nothing changes and newHighscore stays false.
		// 310.4 is then stored as the integer 310.
		Assert.Equal(300, PlayerPrefs.GetInt("Level 3highscore"));
		Assert.False(scriptPortal.newHighscore);
		UnityScript.Lang.UnityRuntimeServices.Invoke(manager, "HighScore", new object[] { 310.4f }, typeof(MonoBehaviour));
		Assert.Equal(310, PlayerPrefs.GetInt("Level 3highscore"));
		Assert.True(scriptPortal.newHighscore);
		// The "Highscore" label appears between 2.9 s and 3.1 s after a new record.
		Host.Run(2.9f);
		Assert.False(Shown(endGUI, "Highscore"));
		Host.Run(0.2f);
		Assert.True(Shown(endGUI, "Highscore"));
	}

	/// <summary>A pickup: the parent flies, its child holds scriptCollectable.</summary>
	static scriptCollectable Pickup(string name)
	{
		// The trigger child carries the script, so the test moves and checks the parent
		// (coin.transform.parent) while the trigger detects the player.
		GameObject pickup = Obj(name, new Vector3(0, 1, 3));
		GameObject trigger = Obj("Trigger", pickup.transform.position, pickup.transform);
		Sound(trigger);
		scriptCollectable collectable = trigger.AddComponent<scriptCollectable>();
		collectable.particles = new[] { Obj("Sparkle", Vector3.zero, pickup.transform) };
		collectable.particles[0].AddComponent<ParticleEmitter>();
		return collectable;
	}

	[Fact]
	public void PickupsFlyToThePlayerAndGiveTheirReward()
	{
		scriptCollectable key = Pickup("GoldKey"), coin = Pickup("Coin"), diamond = Pickup("Diamond"), watch = Pickup("Watch");
		key.goldKey = true;
		coin.collectable = true;
		diamond.diamond = true;
		watch.poketWatch = true;
		ParticleEmitter sparkle = coin.particles[0].particleEmitter;
		Host.Step();
		// All four pickups are entered in the same frame, so their rewards are checked together.
		foreach (scriptCollectable pickup in new[] { key, coin, diamond, watch }) Enter(pickup.gameObject, player);
		Host.Run(0.1f);
		// Within 0.1 s the coin's parent has moved from z = 3 toward the player at the origin.
		Assert.True(coin.transform.parent.position.z < 3);
		Host.Run(0.12f);
		// By about 0.22 s the pickup is destroyed, so Unity's overloaded == reports null, and its
		// sparkle emitter is switched off.
		Assert.True(coin == null);
		Assert.False(sparkle.emit);
		Assert.True(scriptPortal.hasKey);
		scriptSlowMO slowMO = player.GetComponent<scriptSlowMO>();
		Assert.Equal((1, 3f), (slowMO.numberOfClicks, slowMO.timeLeft));
		Assert.True(Shown(endGUI, "SlowMoGUI"));
		// Hiding the slow-motion GUI by hand does not last: one step later it is active again, so
		// it is re-shown every frame while a slow-motion charge remains.
		endGUI.transform.Find("SlowMoGUI").gameObject.SetActive(false);
		Host.Step();
		Assert.True(Shown(endGUI, "SlowMoGUI"));
		Host.Run(2);
		// Once the two-second combo window has passed, the rewards of all four pickups total 120.
		Assert.Equal(120, manager.score);
	}

	[Fact]
	public void ACoinWithoutALevelManagerOnlyWarns()
	{
		// DestroyImmediate removes the manager at once, so the coin runs with no level manager in
		// the scene.
		Object.DestroyImmediate(manager.gameObject);
		scriptCollectable coin = Pickup("Coin");
		coin.collectable = true;
		Host.Step();
		Enter(coin.gameObject, player);
		// Printed captures console output during the run. The expected text is the script's
		// warning message, and the coin is still destroyed.
		Assert.Contains("VSTAVI LEVEL MANAGER V SCENO", Printed(() => Host.Run(0.3f)));
		Assert.True(coin == null);
	}

	scriptPortal Portal()
	{
		// The portal sits 20 units ahead on z. Child 1 is "Open", which the test later expects to
		// activate once the key is held.
		GameObject portal = Obj("prefabPortal", new Vector3(0, 0, 20));
		portal.AddComponent<BoxCollider>();
		Sound(portal);
		Obj("Frame", portal.transform.position, portal.transform);
		Obj("Open", portal.transform.position, portal.transform);
		scriptPortal exit = portal.AddComponent<scriptPortal>();
		exit.level = 3;
		exit.oneStar = 100;
		exit.doubleStar = 200;
		exit.tripleStar = 300;
		return exit;
	}

	[Fact]
	public void ThePortalOpensWithTheKeyAndScoresTheLevel()
	{
		PauseMenu();
		scriptPortal portal = Portal();
		manager.countDownSeconds = 5;
		Host.Run(2);
		manager.score = 262;
		// Entering without the key saves nothing. The "level" key is still absent afterwards.
		Enter(portal.gameObject, player);
		Assert.False(PlayerPrefs.HasKey("level"));
		scriptPortal.hasKey = true;
		Host.Step();
		Assert.True(portal.transform.GetChild(1).gameObject.activeSelf);
		Enter(portal.gameObject, player);
		// Finishing level 3 unlocks level 4. Three stars are stored at once because the stars come
		// from the final score (301 ≥ 300), not the raw 262.
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level3Stars"));
		Assert.False(player.transform.Find("poorboy_root").gameObject.activeSelf);
		Assert.False(player.GetComponent<CharacterMotor>().enabled);
		Assert.True(camera.GetComponent<GrayscaleEffect>().enabled);
		Host.Step();
		Assert.Equal("262", Text("ScoreNumber"));
		Host.Run(1);
		// With 5 countdown seconds and about 2 s elapsed the bonus is +15%, and 262 × 1.15 =
		// 301.3, shown as 301.
		Assert.Equal("+15%", Text("TimeBonusNumber"));
		Host.Run(1);
		Assert.Equal("301", Text("FinalScoreNumber"));
		Host.Run(3.5f);
		Assert.True(Shown(endGUI, "Star3"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level3Stars"));
		Assert.False(PlayerPrefs.HasKey("Level2Stars"));
		Assert.Equal(301, PlayerPrefs.GetInt("Level 3highscore"));
	}

	[Fact]
	public void ALateFinishSavesTheStarsOfTheFinalScore()
	{
		PauseMenu();
		scriptPortal portal = Portal();
		// The countdown of 1 s has run out after 2.5 s, so the finish is late.
		manager.countDownSeconds = 1;
		Host.Run(2.5f);
		manager.score = 210;
		scriptPortal.hasKey = true;
		Host.Step();
		Enter(portal.gameObject, player);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Stars"));
		Host.Run(5);
		// The late finish shows 189, which is 90% of 210. That is between 100 and 200, so one star
		// is stored both at entry and after the screen finishes.
		Assert.Equal("189", Text("FinalScoreNumber"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Stars"));
	}

	[Fact]
	public void TheDoorOpensToAClickWithTheKeyAndKeepsBetterStars()
	{
		PauseMenu();
		// The door is tagged "Interactable" and given a tall collider so a click at the screen
		// centre hits it.
		GameObject door = Obj("prefabDoor", new Vector3(0, 5, 5), null, "Interactable");
		door.AddComponent<BoxCollider>().size = new Vector3(2, 12, 2);
		scriptDoor exit = door.AddComponent<scriptDoor>();
		exit.level = 3;
		exit.oneStar = 100;
		exit.doubleStar = 200;
		exit.tripleStar = 300;
		PlayerPrefs.SetInt("Level3Stars", 3);
		manager.countDownSeconds = 9;
		Host.Run(2);
		manager.score = 200;
		// A click without the key does nothing, and a click with it saves level 4.
		ClickAt(ScreenCentre);
		Assert.False(PlayerPrefs.HasKey("level"));
		scriptPortal.hasKey = true;
		ClickAt(ScreenCentre);
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Host.Run(1.1f);
		// With 9 countdown seconds the bonus is +35%, so 200 becomes 270, which earns the second
		// star.
		Assert.Equal("+35%", Text("TimeBonusNumber"));
		Host.Run(1);
		Assert.Equal("270", Text("FinalScoreNumber"));
		Host.Run(4);
		Assert.True(Shown(endGUI, "Star2"));
		// The stored 3 stars are kept because 2 is not better.
		Assert.Equal(3, PlayerPrefs.GetInt("Level3Stars"));
	}

	[Theory]
	[InlineData("NextLevel", 3, "Loading")]
	[InlineData("Restart", 3, "Level 3")]
	[InlineData("MainMenu", 12, "MainMenu2")]
	[InlineData("MainMenu", 13, "mainMenu")]
	public void EndLevelButtonsResetAndLeave(string button, int level, string scene)
	{
		// The three buttons are spaced 4 units apart on x, and the pointer is shifted by the
		// chosen button's x so the click reaches that one.
		int i = 0;
		foreach (string name in new[] { "NextLevel", "Restart", "MainMenu" })
		{
			GameObject go = Obj(name, new Vector3(i++ * 4, 10, 5), null, "Interactable");
			go.AddComponent<BoxCollider>();
		}
		GameObject.Find("NextLevel").AddComponent<scriptNextLevel>();
		GameObject.Find("Restart").AddComponent<scriptRestartLevel>();
		GameObject.Find("MainMenu").AddComponent<scriptBackToMainMenu>();
		// The saved level decides where the main-menu button leads: 12 goes to "MainMenu2" and 13
		// goes to "mainMenu", as the data rows show.
		PlayerPrefs.SetInt("level", level);
		GrayscaleEffect grey = camera.GetComponent<GrayscaleEffect>();
		Vignetting vignette = camera.GetComponent<Vignetting>();
		grey.enabled = vignette.enabled = true;
		scriptPortal.hasKey = scriptLevelManager.notInMenu = true;
		Input.mousePosition = ScreenCentre + new Vector3(GameObject.Find(button).transform.position.x, 0, 0);
		Host.Step();
		ClickAt(Input.mousePosition);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.True(player == null);
		// Every button restores normal time, switches off both camera effects and clears the key
		// and menu flags before leaving.
		Assert.Equal(1, Time.timeScale);
		Assert.False(grey.enabled || vignette.enabled);
		Assert.False(scriptPortal.hasKey || scriptLevelManager.notInMenu || scriptRaycast.inMenu);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		PauseMenu();
		// The 2.1 s wait matches the delay after which the countdown test finds the title window
		// gone.
		Host.Run(2.1f);
		Press(KeyCode.Escape);
		Host.Step();
		Assert.Equal(0, Time.timeScale);
		// While paused, time is frozen, movement and attack are disabled, raycast is in menu mode,
		// and the score and time labels are hidden.
		Assert.False(player.GetComponent<CharacterMotor>().enabled || player.GetComponent<scriptAttack>().enabled || !scriptRaycast.inMenu);
		Assert.Contains(GUI.Drawn, c => c.kind == "Window" && c.text == "Pause");
		Assert.True(Drawn("Restart Level") && Drawn("Load last Checkpoint") && Drawn("Exit to Main Menu"));
		Assert.True(camera.GetComponent<GrayscaleEffect>().enabled && camera.GetComponent<Vignetting>().enabled);
		Assert.False(manager.showScore || manager.showTime);
		Press(KeyCode.Escape);
		Host.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Drawn("Pause"));
		Assert.False(camera.GetComponent<GrayscaleEffect>().enabled);
		Assert.True(manager.showScore);
	}

	[Fact]
	public void HazardsOpenThePauseWindowAndRestartClearsThem()
	{
		PauseMenu();
		Host.Run(2.1f);
		scriptPauseMenu.spikes = true;
		Host.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("Pause"));
		// With no checkpoint saved, "Load last Checkpoint" leaves the pause window open.
		Click("Load last Checkpoint");
		Host.Step();
		Assert.True(Drawn("Pause"));
		Click("Restart Level");
		Assert.Equal("Level 3", Application.loadedLevelName);
		Assert.True(player == null);
		// Each hazard flag (spikes, fall, playerDeath) opens the pause window, and leaving through
		// the window clears that flag. The test rebuilds the level after each reload.
		Assert.False(scriptPauseMenu.spikes);
		Assert.Equal(1, Time.timeScale);
		BuildLevel();
		PauseMenu();
		Host.Run(2.1f);
		scriptPauseMenu.fall = true;
		Host.Step();
		Assert.True(Drawn("Pause"));
		Click("Exit to Main Menu");
		Assert.Equal("MainMenu2", Application.loadedLevelName);
		Assert.False(scriptPauseMenu.fall);
		BuildLevel();
		PauseMenu();
		Host.Run(2.1f);
		scriptPauseMenu.playerDeath = true;
		PlayerPrefs.SetInt("level", 13);
		Host.Step();
		// A player death also hides the player's fifth child.
		Assert.False(player.transform.GetChild(4).gameObject.activeSelf);
		Click("Exit to Main Menu");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.False(scriptPauseMenu.playerDeath);
	}

	[Fact]
	public void ACheckpointIsSavedAndLoadedAfterTheReload()
	{
		// The checkpoint objects are built twice: once before saving and again after the reload,
		// so the loaded state is applied to fresh objects.
		void BuildCheckpoint()
		{
			PauseMenu();
			GameObject sphere = Obj("prefabSaveSphere", new Vector3(5, 0, 5));
			GameObject trigger = Obj("Trigger", sphere.transform.position, sphere.transform);
			Sound(trigger);
			scriptSaveSphere save = trigger.AddComponent<scriptSaveSphere>();
			save.levelManager = manager.transform;
			foreach (string name in new[] { "prefabWrongWay", "prefabWrongWay2" })
			{
				GameObject wrongWay = Obj(name);
				Obj("Emitter", Vector3.zero, wrongWay.transform).AddComponent<ParticleEmitter>().emit = false;
				GameObject marker = Obj("Marker", Vector3.zero, wrongWay.transform);
				marker.AddComponent<scriptSphereDisable>().sphere = sphere;
				marker.SetActive(false);
			}
			save.wrongway = GameObject.Find("prefabWrongWay").transform;
			manager.objectsToDestroy = Obj("Gate");
		}
		BuildCheckpoint();
		player.transform.position = new Vector3(5, 0, 5);
		Host.Run(2);
		scriptPortal.hasKey = true;
		manager.score = 40;
		scriptSlowMO slowMO = player.GetComponent<scriptSlowMO>();
		slowMO.numberOfClicks = 2;
		slowMO.timeLeft = 6;
		int restSeconds = manager.restSeconds;
		Vector3 cameraAt = camera.transform.position;
		GameObject wrongWay = GameObject.Find("prefabWrongWay");
		Enter(GameObject.Find("Trigger"), player);
		Host.Step();
		Assert.True(scriptPauseMenu.checkpoint);
		Assert.True(wrongWay.transform.GetChild(0).particleEmitter.emit);
		Assert.True(wrongWay.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Shown(endGUI, "Checkpoint") && Drawn("Checkpoint"));
		// While the checkpoint message shows, the manager object is inactive and the save sphere
		// is removed. About a second later the manager returns and the message is hidden again.
		Assert.False(manager.gameObject.activeSelf);
		Assert.Null(GameObject.Find("prefabSaveSphere"));
		Host.Run(1);
		Assert.False(Shown(endGUI, "Checkpoint") || Drawn("Checkpoint"));
		Assert.True(manager.gameObject.activeSelf && Drawn("Score 40"));
		// The player is moved away from x = 5 so the later reload must actually move them back.
		Input.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(player.transform.position.x > 6);
		scriptPauseMenu.spikes = true;
		Host.Step();
		Click("Load last Checkpoint");
		Assert.True(player == null);
		Assert.True(scriptPauseMenu.checkpoint);
		BuildLevel();
		BuildCheckpoint();
		Host.Run(0.7f);
		// At 0.7 s after the reload the player is still at the origin. By 0.9 s they are at the
		// checkpoint, and the camera, time, key, score and slow-motion charges match the values
		// captured before the save.
		Assert.Equal(Vector3.zero, player.transform.position);
		Host.Run(0.2f);
		Near(new Vector3(5, 0, 5), player.transform.position);
		Near(cameraAt, camera.transform.position);
		Assert.Equal(restSeconds, manager.restSeconds);
		Assert.True(scriptPortal.hasKey);
		Assert.Equal(40, manager.score);
		slowMO = player.GetComponent<scriptSlowMO>();
		Assert.Equal((2, 6f), (slowMO.numberOfClicks, slowMO.timeLeft));
		// The loaded checkpoint deactivates the objects in objectsToDestroy and removes the save
		// sphere again.
		Assert.False(manager.objectsToDestroy.activeSelf);
		Assert.False(GameObject.Find("prefabSaveSphere") != null);
		Assert.True(GameObject.Find("prefabWrongWay").transform.GetChild(1).gameObject.activeSelf);
	}
}
