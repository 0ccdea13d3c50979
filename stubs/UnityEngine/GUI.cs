// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI, which records what it draws for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyleState
	{
		public Color textColor { get; set; }
		public Texture2D background { get; set; }
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public Font font { get; set; }
	}

	/// <summary>A control drawn in the last frame, in screen coordinates. Not Unity API.</summary>
	public struct DrawnControl
	{
		public string kind, text;
		public Rect rect;
		public Color color;
	}

	public static class GUI
	{
		static Vector2 origin;
		public delegate void WindowFunction(int id);
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		/// <summary>The controls drawn in the last frame, for the host. Not Unity API.</summary>
		public static readonly List<DrawnControl> Drawn = new List<DrawnControl>();

		internal static void BeginScript() { color = Color.white; origin = default; }

		static Rect Draw(string kind, Rect position, string text)
		{
			var r = new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height);
			Drawn.Add(new DrawnControl { kind = kind, rect = r, text = text, color = color });
			return r;
		}

		public static void Label(Rect position, string text) => Draw("Label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);
		public static void Label(Rect position, Texture image) => Draw("Label", position, image?.name);
		public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, image?.name);

		/// <summary>True in the frame in which mouse button 0 went down inside it (GUI y counts from the top).</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Draw("Button", position, text);
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		/// <summary>Calls the window function; coordinates inside are relative to the window.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Rect r = Draw("Window", clientRect, text);
			Vector2 outer = origin;
			origin = new Vector2(r.x, r.y);
			try { func(id); }
			finally { origin = outer; }
			return clientRect;
		}
	}
}
