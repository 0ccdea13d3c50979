/*
 * Drives scriptMainMenu by clicking its captions, then checks which scene loads and which
 * PlayerPrefs keys survive; the last test checks how Triangles caches its meshes. Every menu test
 * goes through MainMenu, which places the five button rectangles and steps the host once, so the
 * menu is live before any Click.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Assigns all five button rectangles before the single Host.Step, so the first frame the
	/// caller clicks on already uses them.
	/// </summary>
	static scriptMainMenu MainMenu()
	{
		scriptMainMenu menu = new GameObject("MainMenu").AddComponent<scriptMainMenu>();
		menu.rect = new Rect(412, 280, 200, 40);
		menu.rect2 = new Rect(412, 330, 200, 40);
		menu.rect3 = new Rect(412, 380, 200, 40);
		menu.rect4 = new Rect(412, 430, 200, 40);
		menu.rect5 = new Rect(412, 480, 200, 40);
		Host.Step();
		return menu;
	}

	[Fact]
	public void NewGameWithoutProgressResetsAndLoadsIntro()
	{
		// A saved high score and star count with no "level" key means no progress, so New Game
		// must reset straight away and delete both keys without asking.
		PlayerPrefs.SetInt("Level 24highscore", 900);
		PlayerPrefs.SetInt("Level1Stars", 2);
		MainMenu();
		Click("New Game");
		Host.Step();
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
		Assert.False(PlayerPrefs.HasKey("Level 24highscore"));
		Assert.False(PlayerPrefs.HasKey("Level1Stars"));
	}

	[Fact]
	public void NewGameWithProgressAsksFirst()
	{
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("Level 2highscore", 500);
		MainMenu();
		Click("New Game");
		Host.Step();
		// With level 3 saved, the first click only opens the confirmation. No must close it and
		// leave level 3 untouched; only Yes resets progress and loads Intro.
		Assert.True(Drawn("Are you sure?"));
		Click("No");
		Host.Step();
		Assert.False(Drawn("Are you sure?"));
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Click("New Game");
		Host.Step();
		Click("Yes");
		Host.Step();
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.False(PlayerPrefs.HasKey("Level 2highscore"));
	}

	[Fact]
	public void ContinueLoadsTheSavedLevelOnlyWithProgress()
	{
		scriptMainMenu menu = MainMenu();
		// With no saved level the Continue caption is drawn in this grey, and clicking it leaves
		// the scene at Logo until a level is saved.
		Assert.Equal(new Color(179 / 255f, 183 / 255f, 183 / 255f), menu.buttonStyle2.normal.textColor);
		Click("Continue");
		Host.Step();
		Assert.Equal("Logo", Application.loadedLevelName);
		PlayerPrefs.SetInt("level", 3);
		Click("Continue");
		Host.Step();
		Assert.Equal("Level 3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Credits", "Credits")]
	[InlineData("Level Select", "LevelSelect")]
	public void MenuButtonsLoadTheirScene(string caption, string scene)
	{
		MainMenu();
		Click(caption);
		Host.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void ExitQuits()
	{
		MainMenu();
		Click("Exit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TrianglesAreBuiltInMeshesAndReused()
	{
		// A 300 by 200 request is expected to yield three meshes; only the last one's triangle and
		// vertex counts and its first three UVs are checked.
		Mesh[] meshes = Triangles.GetMeshes(300, 200);
		Assert.Equal(3, meshes.Length);
		Mesh last = meshes[2];
		Assert.Equal(16668 * 3, last.triangles.Length);
		Assert.Equal(16668 * 3, last.vertices.Length);
		Assert.Equal(new[] { 0f, 0f, 1f, 0f, 0f, 1f }, new[] { last.uv[0].x, last.uv[0].y, last.uv[1].x, last.uv[1].y, last.uv[2].x, last.uv[2].y });
		// The same size must return the very same cached array. After Cleanup the meshes compare
		// equal to null under Unity's rules, and the next call builds a new array.
		Assert.Same(meshes, Triangles.GetMeshes(300, 200));
		Triangles.Cleanup();
		Assert.True(last == null);
		Assert.NotSame(meshes, Triangles.GetMeshes(300, 200));
	}
}
