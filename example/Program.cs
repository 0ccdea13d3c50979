// The start: does the engine's part for the main menu. It builds the scene in code as the scene file would, runs the
// loop, prints the buttons drawn and, given a button caption, clicks it and prints the level the menu loads, or that the
// menu stayed or the game quit.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Application.LoadLevel("MainMenu2");
		Host.Step();

		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		var menu = new GameObject("MainMenu").AddComponent<scriptMainMenu>();
		menu.rect = new Rect(412, 280, 200, 40);
		menu.rect2 = new Rect(412, 330, 200, 40);
		menu.rect3 = new Rect(412, 380, 200, 40);
		menu.rect4 = new Rect(412, 430, 200, 40);
		menu.rect5 = new Rect(412, 480, 200, 40);
		menu.rectangleTooltip = new Rect(350, 180, 100, 24);
		Host.Step();

		foreach (DrawnControl button in GUI.Drawn.Where(c => c.kind == "Button"))
			Console.WriteLine("Button \"" + button.text + "\" at " + button.rect);
		if (args.Length == 0) return;

		DrawnControl[] found = GUI.Drawn.Where(c => c.kind == "Button" && c.text == args[0]).ToArray();
		if (found.Length == 0)
		{
			Console.WriteLine("No button has the caption \"" + args[0] + "\"");
			return;
		}
		DrawnControl target = found[0];
		int menuLevel = Application.loadedLevel;
		Input.mousePosition = new Vector3(target.rect.x + target.rect.width / 2, Screen.height - (target.rect.y + target.rect.height / 2), 0);
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.SetMouseButton(0, false);
		Host.Run(0.1f);
		Console.WriteLine("Clicked \"" + args[0] + "\"");
		Console.WriteLine(Application.quitRequested ? "The game quit"
			: Application.loadedLevel == menuLevel ? "The menu stayed on " + Application.loadedLevelName
			: "Loaded level " + Application.loadedLevel + ": " + Application.loadedLevelName);
	}
}
