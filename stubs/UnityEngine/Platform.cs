// Stand-in for Unity's input, preferences, level loading, log, coroutine waits and immediate-mode GUI
// (not Unity): plain state, filled and read by the loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// A click or a tap lasts one frame; the mouse stays where it clicked.
	public static class Input
	{
		internal static bool click;
		internal static Queue<Touch[]> taps = new Queue<Touch[]>();
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown (int button) => click && button == 0;
		public static Touch GetTouch (int index) => touches[index];
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		// The stand-in's own: the file the values live in; without one they live in memory only.
		public static string file
		{
			set
			{
				path = value;
				values.Clear();
				if (File.Exists(path))
					foreach (string[] entry in File.ReadAllLines(path).Select(l => l.Split('\t')))
						values[entry[0]] = entry[1] == "int" ? (object)int.Parse(entry[2]) : float.Parse(entry[2], CultureInfo.InvariantCulture);
			}
		}

		public static bool HasKey (string key) => values.ContainsKey(key);
		public static int GetInt (string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat (string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt (string key, int value) => Set(key, value);
		public static void SetFloat (string key, float value) => Set(key, value);
		public static void DeleteAll () => values.Clear();

		static void Set (string key, object value)
		{
			values[key] = value;
			if (path != null)
				File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Application
	{
		internal static string pending;

		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) => pending = name;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);
		public static void LogError (object message) => Console.Error.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle (string name) => new GUIStyle { name = name };
	}

	public class Event
	{
		public static Event current = new Event();

		// GUI space: y from the top, inside the current group.
		public Vector2 mousePosition => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) - GUI.offset;
	}

	// Records what it draws; a button is true when the frame's click falls in its rect.
	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		internal static Vector2 offset;
		public static GUISkin skin;
		public static Color color = Color.white;

		public static void BeginGroup (Rect position, string text, GUIStyle style)
		{
			Draw(style.name, text, position);
			offset = new Vector2(position.x, position.y);
		}

		public static void EndGroup () => offset = new Vector2(0, 0);

		public static bool Button (Rect position, string text)
		{
			Draw("button", text, position);
			return Input.click && position.Contains(Event.current.mousePosition);
		}

		public static bool Button (Rect position, Texture image) => Button(position, image.name);
		public static void Label (Rect position, string text) => Draw("label", text, position);
		public static void Label (Rect position, Texture image) => Draw("label", image.name, position);

		static void Draw (string kind, string text, Rect r) => drawn.Add(kind + " \"" + text + "\" at " + (r.x + offset.x) + "," + (r.y + offset.y) + " size " + r.width + "x" + r.height);
	}
}
