// Stand-in for Unity's UnityEngine (not Unity): objects, game objects, components, transforms and
// behaviours as plain state; the player loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);

		// Copies the object with its children and components; references that led inside the original lead inside the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			int first = Engine.objects.Count;
			// The cast means only a GameObject can be copied here; Unity also takes a component
			// and returns the copied component.
			GameObject copy = Copy((GameObject)original, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				foreach (FieldInfo field in Fields(pair.Key.GetType()))
					field.SetValue(pair.Value, Remap(field.GetValue(pair.Value), map));
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(first);
			return copy;
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Skip(1))
			{
				// MemberwiseClone copies every field, including private and non-serialized ones,
				// while Unity's Instantiate carries over only serialized fields.
				var clone = (Component)Clone(component);
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Clone (object value) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(value, null);

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object)
				return map.TryGetValue(value, out object copy) ? copy : value;
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value == null || !IsSerializable(value.GetType()))
				return value;
			value = Clone(value);
			foreach (FieldInfo field in Fields(value.GetType()))
				field.SetValue(value, Remap(field.GetValue(value), map));
			return value;
		}

		static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (; type != typeof(Component) && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					yield return field;
		}

		static bool IsSerializable (Type type) => type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);

		// Leaves the public fields as Unity's serializer does: no array, string or serializable class is null.
		internal static void Serialize (object target)
		{
			foreach (FieldInfo field in Fields(target.GetType()).Where(f => f.IsPublic))
			{
				object value = field.GetValue(target);
				if (value == null && field.FieldType.IsArray)
					value = Array.CreateInstance(field.FieldType.GetElementType(), 0);
				else if (value == null && field.FieldType == typeof(string))
					value = "";
				else if (value == null && IsSerializable(field.FieldType))
					value = Activator.CreateInstance(field.FieldType);
				field.SetValue(target, value);
				foreach (object item in value is Array array ? array.Cast<object>() : new[] { value })
					if (item != null && IsSerializable(item.GetType()))
						Serialize(item);
			}
		}

		public static void DestroyImmediate (Object obj)
		{
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform.children.ToList())
					DestroyImmediate(child.gameObject);
				gameObject.transform.parent = null;
				Engine.objects.Remove(gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			// A destroyed component stays in its object's list, so GetComponent can still return
			// it (it then tests false); Unity removes it.
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject () : this("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike Unity.
		/// </summary>
		public void SetActive (bool value) => active = value;

		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent (string className) => AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + className)
			?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));

		Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage (string methodName) => SendMessage(methodName, null);

		// Calls the method on every behaviour of the object, as a coroutine when it returns IEnumerator.
		public void SendMessage (string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(behaviour, methodName, args);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name matches; Unity's Find also takes a path such as Parent/Child.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// An unknown tag gives null here, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Animation animation => gameObject.animation;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	// Moves only: a child keeps its offset from its parent (rotation and scale do not carry to children).
	public class Transform : Component
	{
		Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => parentTransform ? parentTransform.position + localPosition : localPosition;
			set => localPosition = parentTransform ? value - parentTransform.position : value;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform GetChild (int index) => children[index];
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}
}
