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
	static readonly List<(FieldInfo field, object value)> statics = typeof(scriptAnimator).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected GameTest()
	{
		Host.Reset();
		foreach (var (field, value) in statics) field.SetValue(null, value);
	}

	protected static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	protected static AnimationClip Clip(string name, float length = 1) => new AnimationClip { name = name, length = length };

	protected static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.animation ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(Clip(name), name);
		return animation;
	}

	protected static AudioSource Sound(GameObject go, float length = 1)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = go.name + " sound", length = length };
		return source;
	}

	/// <summary>Holds the key down for one frame.</summary>
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Step();
		Input.SetKey(key, false);
	}

	/// <summary>Clicks the GUI button drawn last frame with this caption.</summary>
	protected static void Click(string caption)
	{
		DrawnControl button = GUI.Drawn.Last(c => c.kind == "Button" && c.text == caption);
		Input.mousePosition = new Vector3(button.rect.x + 1, Screen.height - button.rect.y - 1, 0);
		Input.SetMouseButton(0, true);
		Host.Step();
		Input.SetMouseButton(0, false);
	}

	protected static bool Drawn(string text) => GUI.Drawn.Any(c => c.text == text);
}
