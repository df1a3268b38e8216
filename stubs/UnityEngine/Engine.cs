// Stand-in for Unity's player loop (not Unity). Engine is the stand-in's own: example/ registers the
// scenes it builds, runs the frames, delivers clicks and taps, and lists what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static double time;
		static int frame;

		public static void Scene (string name, Action build) => scenes[name] = build;

		// Keeps the object and its children out of the scene, as a prefab is.
		public static void Prefab (GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		// Forgets every object, coroutine, pending level, tap and PlayerPrefs value.
		public static void Reset ()
		{
			objects.Clear();
			routines.Clear();
			Application.pending = null;
			Input.taps.Clear();
			PlayerPrefs.DeleteAll();
		}

		public static void Load (string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in objects.Where(o => !o.transform.parent && !o.kept).ToList())
				Object.DestroyImmediate(root);
			GUI.drawn.Clear();
			int first = objects.Count;
			Application.loadedLevelName = name;
			build();
			Wake(first);
		}

		internal static void Wake (int first)
		{
			// Awake runs here only for objects active in the hierarchy when they are loaded or
			// instantiated. An object activated later gets Start in Frame but never Awake, whereas
			// Unity runs Awake when such an object is first activated.
			foreach (MonoBehaviour behaviour in Behaviours(objects.Skip(first)))
			{
				Object.Serialize(behaviour);
				Call(behaviour, "Awake");
			}
		}

		static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> from) => from.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		public static void Click (float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.click = true;
		}

		// A tap: a touch that begins in one frame and ends in the next.
		public static void Tap (float x, float y)
		{
			Input.taps.Enqueue(new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } });
			Input.taps.Enqueue(new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } });
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.touches = Input.taps.Count > 0 ? Input.taps.Dequeue() : new Touch[0];
			// As Unity does by default (Input.simulateMouseWithTouches), a touch that begins is also a mouse click.
			foreach (Touch touch in Input.touches.Where(t => t.phase == TouchPhase.Began))
				Click(touch.position.x, touch.position.y);
			List<MonoBehaviour> behaviours = Behaviours(objects);
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.gameObject.activeInHierarchy))
				Call(behaviour, "Update");
			foreach (Routine routine in routines.ToList())
			{
				if (!routine.owner)
					routines.Remove(routine);
				else if (routine.frame < frame && time >= routine.until)
					Step(routine);
			}
			GUI.drawn.Clear();
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, at least
			// for layout and for repaint.
			foreach (MonoBehaviour behaviour in Behaviours(objects))
				Call(behaviour, "OnGUI");
			Input.click = false;
			if (Application.pending != null)
			{
				string level = Application.pending;
				Application.pending = null;
				Load(level);
			}
		}

		internal static bool Call (MonoBehaviour behaviour, string method, object[] args = null)
		{
			args ??= new object[0];
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			MethodInfo found = behaviour.GetType().GetMethod(method, flags, null, args.Select(a => a.GetType()).ToArray(), null)
				?? behaviour.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null);
			if (found == null)
				return false;
			try
			{
				if (found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
					StartCoroutine(behaviour, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

		static void Step (Routine routine)
		{
			routines.Remove(routine);
			try
			{
				if (!routine.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			// Only WaitForSeconds delays a routine here; any other yielded value resumes it on the
			// next frame, whereas Unity also waits on values such as a Coroutine.
			routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			routine.frame = frame;
			routines.Add(routine);
		}

		// What the screen shows: sprites and texts seen by a camera, active pay lines, and what OnGUI drew.
		public static List<string> Show ()
		{
			var shown = new List<string>();
			List<GameObject> active = objects.Where(o => o.activeInHierarchy).ToList();
			List<Camera> cameras = active.Select(o => o.GetComponent<Camera>()).Where(c => c).ToList();
			foreach (GameObject o in active)
			{
				var sprite = o.GetComponent<SpriteRenderer>();
				var text = o.GetComponent<TextMesh>();
				var line = o.GetComponent<LineRenderer>();
				if (sprite && sprite.enabled && sprite.sprite && sprite.color.a > 0)
					Place(shown, cameras, "sprite " + sprite.sprite.name, o);
				if (text && !string.IsNullOrEmpty(text.text))
					Place(shown, cameras, "text " + o.name + " \"" + text.text + "\"", o);
				if (line && line.enabled && !(o.transform.parent && o.transform.parent.GetComponent<LineRenderer>()))
					shown.Add("line " + o.name);
			}
			shown.AddRange(GUI.drawn);
			return shown;
		}

		static void Place (List<string> shown, List<Camera> cameras, string what, GameObject o)
		{
			foreach (Camera camera in cameras)
			{
				Vector3 point = camera.WorldToScreenPoint(o.transform.position);
				if (point.x >= 0 && point.y >= 0 && point.x <= Screen.width && point.y <= Screen.height)
				{
					shown.Add(what + " at " + Math.Round(point.x) + "," + Math.Round(point.y));
					return;
				}
			}
		}
	}
}
