using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins with Host.Reset() and the game's static fields as a fresh start has them.</summary>
public abstract class GameTest
{
	/// <summary>
	/// Every static field of every type in the assembly holding scriptAnimator, with its value when
	/// this list is built; generic type definitions are skipped, since their static fields have no
	/// value to read, and const and readonly fields are left out.
	/// </summary>
	static readonly List<(FieldInfo field, object value)> statics = typeof(scriptAnimator).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected GameTest()
	{
		Host.Reset();
		// Host.Reset comes first, then every saved field gets its first value back, so a static
		// changed by one test does not carry over into the next.
		foreach (var (field, value) in statics) field.SetValue(null, value);
	}

	protected static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		// The parent is set first; position is then taken as a world position under it.
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	protected static AnimationClip Clip(string name, float length = 1) => new AnimationClip { name = name, length = length };

	protected static Animation Clips(GameObject go, params string[] names)
	{
		// Reuses an Animation already on the object, so repeated calls add to one component; each
		// clip is stored under its own name.
		Animation animation = go.animation ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(Clip(name), name);
		return animation;
	}

	protected static AudioSource Sound(GameObject go, float length = 1)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// The clip is named after the object, so tests can check through Played which object's
		// sound was used.
		source.clip = new AudioClip { name = go.name + " sound", length = length };
		return source;
	}

	/// <summary>Holds the key down for one frame and releases it in the next.</summary>
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Step();
		Input.SetKey(key, false);
		Host.Step();
	}

	/// <summary>Clicks the GUI button drawn last frame with this caption.</summary>
	protected static void Click(string caption)
	{
		// Last throws if no button with that caption was drawn. GUI rects count y from the top and
		// the screen from the bottom, so with Screen.height 768 a button at (100, 50) is clicked
		// at (101, 717), one pixel inside its corner.
		DrawnControl button = GUI.Drawn.Last(c => c.kind == "Button" && c.text == caption);
		ClickAt(new Vector3(button.rect.x + 1, Screen.height - button.rect.y - 1, 0));
	}

	/// <summary>
	/// Matches any kind of control.
	/// </summary>
	protected static bool Drawn(string text) => GUI.Drawn.Any(c => c.text == text);

	/// <summary>Whether AudioSource.PlayClipAtPoint played the clip.</summary>
	protected static bool Played(AudioClip clip) =>
		UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Any(a => a.name == "One shot audio" && ((AudioSource)a).clip == clip);

	/// <summary>
	/// The centre of a 1024 by 768 screen.
	/// </summary>
	protected static readonly Vector3 ScreenCentre = new Vector3(512, 384, 0);

	/// <summary>The player as the level scenes hold him: children 0 (followed), 1, 2, poorboy_root/Hips, 4 and PlayerRun.</summary>
	protected static GameObject Player(Vector3 position = default)
	{
		GameObject player = Obj("Player", position, null, "Player");
		foreach (string child in new[] { "CameraTarget", "Child1", "Child2", "poorboy_root", "Child4", "PlayerRun" })
			Obj(child, position, player.transform);
		Obj("Hips", position, player.transform.Find("poorboy_root")).AddComponent<Renderer>();
		player.transform.Find("PlayerRun").gameObject.AddComponent<AudioSource>();
		player.transform.Find("PlayerRun").gameObject.AddComponent<scriptRun>();
		player.AddComponent<CharacterController>();
		player.AddComponent<BoxCollider>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<PlatformInputController>();
		Clips(player, "Idle", "runForward", "jump", "secondJump", "jumpBack", "Falling", "landIdle", "runLand", "damageStatic",
			"attack1", "attack2", "attack3", "pickup", "slide", "balanceIdle", "balanceForward", "onGround");
		// scriptAnimator and scriptAttack share this one AudioSource.
		AudioSource source = player.AddComponent<AudioSource>();
		player.AddComponent<scriptAnimator>().AudioSource1 = source;
		// Parked 100 below the floor, with a Blade child tagged Dagger; the throwing tests expect
		// copies of it named Dagger(Clone).
		GameObject dagger = Obj("Dagger", new Vector3(0, -100, 0), null, "Dagger");
		dagger.AddComponent<BoxCollider>();
		Obj("Blade", dagger.transform.position, dagger.transform, "Dagger").AddComponent<scriptDagger>();
		scriptAttack attack = player.AddComponent<scriptAttack>();
		attack.AudioSource1 = source;
		attack.daggerGO = dagger;
		player.AddComponent<PlayerHealth>();
		player.AddComponent<scriptSlowMO>();
		return player;
	}

	/// <summary>The MainCamera-tagged camera, looking along +z from 10 above and 10 behind the player.</summary>
	protected static GameObject MainCamera()
	{
		GameObject camera = Obj("Main Camera", new Vector3(0, 10, -10), null, "MainCamera");
		camera.AddComponent<Camera>();
		SmoothFollow2D follow = camera.AddComponent<SmoothFollow2D>();
		// Match the camera's start at (0, 10, -10) for a player at the origin.
		follow.distanceY = 10;
		follow.distanceZ = -10;
		scriptRaycast raycast = camera.AddComponent<scriptRaycast>();
		raycast.cursorNormal = new Texture2D { name = "cursorNormal" };
		raycast.cursorInteractable = new Texture2D { name = "cursorInteractable" };
		raycast.cursorAttack = new Texture2D { name = "cursorAttack" };
		Clips(camera, "VignetteIntensity");
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CameraImageEffect>();
		// Both effects start off; tests expect Vignetting to come on from a hit or from slow
		// motion.
		camera.AddComponent<Vignetting>().enabled = false;
		camera.AddComponent<GrayscaleEffect>().enabled = false;
		return camera;
	}

	/// <summary>Presses the left mouse button at the screen point for one frame and releases it in the next.</summary>
	protected static void ClickAt(Vector3 screenPoint)
	{
		// The mouse position stays put after the release.
		Input.mousePosition = screenPoint;
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.SetMouseButton(0, false);
		Host.Step();
	}

	/// <summary>
	/// Sends the message to the trigger's scripts with the other object's collider as a physics
	/// contact would, but without any physics; the default message is OnTriggerEnter.
	/// </summary>
	protected static void Enter(GameObject trigger, GameObject other, string message = "OnTriggerEnter") =>
		trigger.SendMessage(message, other.collider);

	protected static void Collide(GameObject target, GameObject other) => target.SendMessage("OnCollisionEnter", new Collision(other.collider));

	/// <summary>
	/// Passes under 0.01 apart; the failure message shows both points.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

	protected static scriptLevelManager LevelManager(GameObject player, int seconds = 125)
	{
		GameObject go = Obj("prefabLevelManager");
		Sound(go);
		scriptLevelManager manager = go.AddComponent<scriptLevelManager>();
		manager.player = player.transform;
		manager.countDownSeconds = seconds;
		go.AddComponent<save_load>();
		return manager;
	}

	/// <summary>What the game printed or logged as an error while the action ran.</summary>
	protected static string Printed(System.Action action)
	{
		// Output and errors go to one writer during the action and are restored in finally; if the
		// action throws, the exception propagates and the text is not returned.
		System.IO.TextWriter console = System.Console.Out, errors = System.Console.Error;
		var printed = new System.IO.StringWriter();
		System.Console.SetOut(printed);
		System.Console.SetError(printed);
		try { action(); }
		finally { System.Console.SetOut(console); System.Console.SetError(errors); }
		return printed.ToString();
	}
}
