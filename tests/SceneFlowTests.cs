/*
 * Walks through the scenes outside gameplay: logo screens, the press-any-key prompt, the intro,
 * level select with its tiles, scores and camera, loading, level skipping, credits and the fade
 * overlay. Each test builds only the objects one script needs, through Obj, Screen and
 * LevelSelect. It then advances the host and checks Application.loadedLevelName, PlayerPrefs or
 * the drawn GUI. Logo is the scene name seen before anything has loaded, so an assertion on Logo
 * means no load happened. Timed checks bracket each switch with one reading just before it and one
 * just after.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTest
{
	static GameObject Screen(string name)
	{
		// Logo and intro screens need a Renderer and the sound set up through Sound before their
		// script is added.
		GameObject go = Obj(name);
		go.AddComponent<Renderer>();
		Sound(go, 4);
		return go;
	}

	[Fact]
	public void TheLogoPlaysItsMovieThenGoesOn()
	{
		// The movie texture is not applied until just after six seconds; then the movie and sound
		// play. The scene stays Logo at 12.9 seconds and is beforeMainMenu by 13.1.
		scriptLogo logo = Screen("Logo").AddComponent<scriptLogo>();
		logo.movTexture = new MovieTexture { name = "logo" };
		Host.Run(5.9f);
		Assert.Null(logo.renderer.material.mainTexture);
		Host.Run(0.2f);
		Assert.Same(logo.movTexture, logo.renderer.material.mainTexture);
		Assert.True(logo.movTexture.isPlaying && logo.audio.isPlaying);
		Host.Run(6.8f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("beforeMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AnyKeySkipsTheLogo()
	{
		Screen("Logo").AddComponent<scriptLogo>();
		Host.Step();
		// Any key held after the first step skips straight to beforeMainMenu; W is used here.
		Input.SetKey(KeyCode.W, true);
		Host.Step();
		Assert.Equal("beforeMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheSecondLogoFollowsItsSound()
	{
		// The second logo starts its movie and sound on the first step and moves on between 4.9
		// and 5.1 seconds after that.
		scriptLogo1 logo = Screen("Logo").AddComponent<scriptLogo1>();
		logo.movTexture = new MovieTexture();
		Host.Step();
		Assert.True(logo.movTexture.isPlaying && logo.audio.isPlaying);
		Host.Run(4.9f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("beforeMainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(12, "MainMenu2")]
	[InlineData(13, "mainMenu")]
	public void PressAnyKeyWaitsThreeSeconds(int maxLevel, string menu)
	{
		// MaxLevel 12 leads to MainMenu2 and 13 to mainMenu. The prompt stays hidden and keys are
		// ignored until three seconds have passed.
		PlayerPrefs.SetInt("MaxLevel", maxLevel);
		GameObject prompt = Obj("anyKey");
		Obj("Back").AddComponent<scriptBack>();
		Host.Step();
		Assert.False(prompt.activeSelf);
		Press(KeyCode.A);
		Assert.Equal("Logo", Application.loadedLevelName);
		Host.Run(3);
		Assert.True(prompt.activeSelf);
		Press(KeyCode.A);
		Assert.Equal(menu, Application.loadedLevelName);
	}

	[Fact]
	public void TheIntroFadesOutAndStartsLevelOne()
	{
		GameObject intro = Screen("Intro");
		// Fixing the clip lengths makes the timing checkable. The fade and music fade start
		// between 0.9 and 1.1 seconds, and Level 1 is loaded by 3.1 seconds.
		intro.audio.clip.length = 6;
		Clips(intro, "animMusicFadeOut");
		GameObject fade = Obj("FadeOut", Vector3.zero, intro.transform);
		Clips(fade, "animFadeOut").clip.length = 2;
		intro.AddComponent<scriptStartGame>();
		Host.Run(0.9f);
		Assert.False(fade.animation.isPlaying);
		Host.Run(0.2f);
		Assert.True(fade.animation.IsPlaying("animFadeOut") && intro.animation.IsPlaying("animMusicFadeOut"));
		Host.Run(2);
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeSkipsToLevelOne()
	{
		Obj("Skip").AddComponent<scriptGoToLvL1>();
		Press(KeyCode.Escape);
		// Escape is checked through the loaded level index rather than its name.
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>The level select scene: the camera with scriptRaycast1 and the 24 tiles.</summary>
	static scriptLevelSelect LevelSelect()
	{
		GameObject camera = Obj("Main Camera", new Vector3(0, 0, -10), null, "MainCamera");
		camera.AddComponent<Camera>();
		scriptRaycast1 raycast = camera.AddComponent<scriptRaycast1>();
		raycast.cursorNormal = raycast.cursorInteractable = raycast.cursorAttack = new Texture2D();
		scriptLevelSelect select = Obj("LevelSelect").AddComponent<scriptLevelSelect>();
		select.jungleLevels = Obj("jungleLevels").transform;
		select.iceLevels = Obj("iceLevels").transform;
		// Levels 1 to 12 go under jungleLevels and 13 to 24 under iceLevels. Each tile sits level
		// * 4 along x, which matches the offset ClickTile adds to the screen centre.
		for (int level = 1; level <= 24; level++)
		{
			GameObject tile = Obj("Plane" + level, new Vector3(level * 4, 0, 5), level <= 12 ? select.jungleLevels : select.iceLevels, "Interactable");
			tile.AddComponent<BoxCollider>();
			tile.AddComponent<Renderer>();
			tile.AddComponent<Level>().level = level;
		}
		return select;
	}

	static void ClickTile(int level) => ClickAt(ScreenCentre + new Vector3(level * 4, 0, 0));
	static Color Tint(int level) => GameObject.Find("Plane" + level).renderer.material.color;

	[Fact]
	public void UnlockedTilesOpenTheirLevel()
	{
		PlayerPrefs.SetInt("MaxLevel", 3);
		PlayerPrefs.SetInt("level", 3);
		LevelSelect();
		Host.Run(0.2f);
		// With MaxLevel 3, tile 3 is white and tile 4 has the locked tint, and clicking tile 4
		// loads nothing.
		Assert.Equal(Color.white, Tint(3));
		Assert.Equal(new Color(0.3f, 0.4f, 0.6f), Tint(4));
		ClickTile(4);
		Assert.Equal("Logo", Application.loadedLevelName);
		// A saved level above MaxLevel raises MaxLevel on the next step. Clicking tile 2 then
		// stores level 2 and goes through the Loading scene.
		PlayerPrefs.SetInt("level", 7);
		Host.Step();
		Assert.Equal(7, PlayerPrefs.GetInt("MaxLevel"));
		ClickTile(2);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// With both keys at 0, tile 1 must still open and store level 1.
		PlayerPrefs.SetInt("MaxLevel", 0);
		PlayerPrefs.SetInt("level", 0);
		LevelSelect();
		Host.Step();
		ClickTile(1);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void F8ResetsProgressAndEscapeGoesBack()
	{
		PlayerPrefs.SetInt("MaxLevel", 20);
		PlayerPrefs.SetInt("level", 20);
		foreach (int level in new[] { 1, 12, 13, 24 })
		{
			PlayerPrefs.SetInt("Level " + level + "highscore", 100);
			PlayerPrefs.SetInt("Level" + level + "Stars", 2);
		}
		LevelSelect();
		Host.Step();
		// F8 puts MaxLevel and level back to 1 and deletes the high score and star keys of every
		// sampled level, jungle and ice alike. Tile 2 then shows the locked tint again.
		Press(KeyCode.F8);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("MaxLevel"), PlayerPrefs.GetInt("level")));
		foreach (int level in new[] { 1, 12, 13, 24 })
			Assert.False(PlayerPrefs.HasKey("Level " + level + "highscore") || PlayerPrefs.HasKey("Level" + level + "Stars"));
		Host.Run(0.2f);
		Assert.Equal(new Color(0.3f, 0.4f, 0.6f), Tint(2));
		Press(KeyCode.Escape);
		Assert.Equal("MainMenu2", Application.loadedLevelName);
	}

	[Fact]
	public void TheLevelSelectCameraMovesBetweenItsTargets()
	{
		LevelSelect();
		SmoothFollowLevelselect follow = GameObject.Find("Main Camera").AddComponent<SmoothFollowLevelselect>();
		follow.target = new[] { Obj("Jungle", new Vector3(0, 0, -10)).transform, Obj("Ice", new Vector3(200, 0, -10)).transform };
		GameObject left = Obj("Left", new Vector3(-40, 0, 5), null, "Interactable");
		left.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		Host.Step();
		Press(KeyCode.D);
		Press(KeyCode.RightArrow);
		// After D and RightArrow the target index is 1, and the camera reaches x 200 within two
		// seconds. W there loads nothing, while A goes back to index 0.
		Assert.Equal(1, follow.i);
		Host.Run(2);
		Assert.Equal(200, follow.transform.position.x, 0);
		Press(KeyCode.W);
		Assert.Equal("Logo", Application.loadedLevelName);
		Press(KeyCode.A);
		Assert.Equal(0, follow.i);
		Host.Run(2);
		// Clicking an Interactable named Left sets the index to 1, and the same object renamed
		// Right sets it to 0, so the name, not the position, picks the direction.
		ClickAt(ScreenCentre + new Vector3(-40, 0, 0));
		Assert.Equal(1, follow.i);
		left.name = "Right";
		ClickAt(ScreenCentre + new Vector3(-40, 0, 0));
		Assert.Equal(0, follow.i);
		// W loads mainMenu once MaxLevel is 13. In a fresh scene, clicking a Back object with
		// MaxLevel 1 loads MainMenu2.
		PlayerPrefs.SetInt("MaxLevel", 13);
		Press(KeyCode.W);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		LevelSelect();
		GameObject.Find("Main Camera").AddComponent<SmoothFollowLevelselect>().target = new[] { Obj("Jungle").transform };
		Obj("Back", new Vector3(0, 0, 5), null, "Interactable").AddComponent<BoxCollider>();
		PlayerPrefs.SetInt("MaxLevel", 1);
		ClickAt(ScreenCentre);
		Assert.Equal("MainMenu2", Application.loadedLevelName);
	}

	[Fact]
	public void ScriptLeftCountsLeftClicksAndArrows()
	{
		scriptLeft counter = Obj("Arrows").AddComponent<scriptLeft>();
		scriptRaycast.castedObject = Obj("Left");
		// Three left clicks on a castedObject named Left give 2, and three LeftArrow presses bring
		// it back to 0.
		for (int i = 0; i < 3; i++) ClickAt(ScreenCentre);
		Assert.Equal(2, counter.i);
		for (int i = 0; i < 3; i++) Press(KeyCode.LeftArrow);
		Assert.Equal(0, counter.i);
	}

	[Fact]
	public void TheLevelSelectShowsTheSavedScoresAndStars()
	{
		Application.LoadLevel(3);
		Host.Step();
		GameObject player = Player();
		scriptLevelManager manager = LevelManager(player);
		Host.Step();
		// Level index 3 is loaded first, so HighScore, invoked by name through the UnityScript
		// runtime, stores 500 under that level.
		UnityScript.Lang.UnityRuntimeServices.Invoke(manager, "HighScore", new object[] { 500f }, typeof(MonoBehaviour));
		PlayerPrefs.SetInt("Level3Stars", 2);
		PlayerPrefs.SetInt("Level24Stars", 3);
		Application.LoadLevel("LevelSelect");
		Host.Step();
		scriptGetScores scores = Obj("Scores").AddComponent<scriptGetScores>();
		for (int level = 1; level <= 24; level++)
		{
			TextMesh text = Obj("Highscore" + level).AddComponent<TextMesh>();
			for (int star = 0; star < 3; star++) Obj("Star", Vector3.zero, text.transform).SetActive(false);
			// Fills each highscoreN field by reflection with a text mesh that carries three
			// inactive star children.
			typeof(scriptGetScores).GetField("highscore" + level).SetValue(scores, text);
		}
		Host.Step();
		// Levels without a saved score read "Highscore: 0". Two stars light only the first two
		// children, three stars reach the third, and no stars leave all of them off.
		Assert.Equal("Highscore: 500", scores.highscore3.text);
		Assert.Equal("Highscore: 0", scores.highscore4.text);
		Assert.Equal(new[] { true, true, false }, scores.highscore3.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));
		Assert.True(scores.highscore24.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(scores.highscore1.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void LoadingLoadsTheSavedLevelWithProgress()
	{
		PlayerPrefs.SetInt("level", 3);
		Obj("Loading").AddComponent<scriptLoading>();
		// Printed captures the log, where the loader is expected to report "%: 0" while it loads
		// the saved level 3 within 0.1 seconds.
		string printed = Printed(() => Host.Run(0.1f));
		Assert.Contains("%: 0", printed);
		Assert.Equal("Level 3", Application.loadedLevelName);
		scriptLoadnext next = Obj("Next").AddComponent<scriptLoadnext>();
		printed = Printed(() => Host.Run(0.1f));
		// scriptLoadnext then loads Level02 and logs completion, and its own object is still alive
		// after the load.
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.True(next != null);
		Assert.Contains("Loading complete", printed);
	}

	[Fact]
	public void F1SkipsToTheNextLevel()
	{
		Application.LoadLevel("Level 3");
		Host.Step();
		Obj("Skip").AddComponent<scriptchangeLevel>();
		Host.Step();
		// Both skip scripts load the level after the current one: Level 3 gives Level 4, and then
		// Level 5.
		Press(KeyCode.F1);
		Assert.Equal("Level 4", Application.loadedLevelName);
		Obj("Skip").AddComponent<scriptLoadnextLVL>();
		Host.Step();
		Press(KeyCode.F1);
		Assert.Equal("Level 5", Application.loadedLevelName);
	}

	[Fact]
	public void TheCreditsRollAndReturn()
	{
		Obj("GoToCredits").AddComponent<scriptGoToCredits>();
		// The credits open between 6.9 and 7.1 seconds.
		Host.Run(6.9f);
		Assert.Equal("Logo", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Credits", Application.loadedLevelName);
		GameObject camera = Obj("Main Camera", Vector3.zero, null, "MainCamera");
		Clips(camera, "animCredits");
		camera.AddComponent<scriptCreditsEnd>();
		GameObject names = Obj("Names");
		names.AddComponent<scriptCreditsUp>().speed = 2;
		// At speed 2 the names rise about two units in one second. The credits animation is
		// playing at about 56 seconds, and beforeMainMenu is loaded by about 61.
		Host.Run(1);
		Assert.Equal(2, names.transform.position.y, 1);
		Host.Run(55.1f);
		Assert.True(camera.animation.isPlaying);
		Host.Run(5);
		Assert.Equal("beforeMainMenu", Application.loadedLevelName);
		Obj("Back").AddComponent<scriptBackToBeforeMainMenu>();
		Application.LoadLevel("Credits");
		Host.Step();
		// The Back script added inside the Credits scene returns to beforeMainMenu on Escape.
		Obj("Back").AddComponent<scriptBackToBeforeMainMenu>();
		Press(KeyCode.Escape);
		Assert.Equal("beforeMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheScreenFadesInAndOut()
	{
		Camera_FadeToBlack fade = Obj("Fade").AddComponent<Camera_FadeToBlack>();
		fade.fadeOutTexture = new Texture2D { name = "black" };
		fade.fadeSpeed = 0.5f;
		// Reads the alpha the black texture was drawn with in the last GUI pass.
		float Alpha() => GUI.Drawn.Single(c => c.text == "black").color.a;
		// At fadeSpeed 0.5 the overlay stays fully black for 0.8 seconds, is near half by 1.8 and
		// clear by 3. fadeOut then brings it back to about half in one second, and fadeIn lowers
		// it to between 0.2 and 0.3 half a second later.
		Host.Run(0.8f);
		Assert.Equal(1, Alpha());
		Host.Run(1);
		Assert.Equal(0.5f, Alpha(), 1);
		Host.Run(1.2f);
		Assert.Equal(0, Alpha());
		fade.fadeOut();
		Host.Run(1);
		Assert.Equal(0.5f, Alpha(), 1);
		fade.fadeIn();
		Host.Run(0.5f);
		Assert.InRange(Alpha(), 0.2f, 0.3f);
	}
}
