// Stand-in for Unity: Object, GameObject and the component family, with only the members that the
// scripts and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Object, GameObject and component classes on top of the stub Engine, which
	/// keeps the scene roots, sends activation messages and runs deferred destroys.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Clones the whole object tree, points every reference into the original tree at its copy,
		/// names the clone "name(Clone)" and puts it last under the parent.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = source.Clone(copies);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			clone.transform.parent = parent;
			return copies[original];
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Only a GameObject is accepted here, and a component throws an invalid cast; Unity's
			// Destroy also takes a component and removes just that component.
			Engine.Destroy((GameObject)obj);
		}

		/// <summary>
		/// No other scene is ever loaded here, so every object already stays.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				// Every field not marked NonSerialized is copied, private ones included; Unity
				// copies only serialized fields, so a private field without SerializeField keeps
				// its default in a Unity clone.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					object value = field.GetValue(from);
					field.SetValue(to, value is Object reference && copies.TryGetValue(reference, out Object copy) ? copy : value);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) : this(name, true)
		{
		}

		private GameObject(string name, bool root)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a new GameObject a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			if (root)
			{
				Engine.roots.Add(transform);
			}
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				activeSelf = value;
				Engine.Refresh(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Refresh(this);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		internal GameObject Clone(Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name, false) { activeSelf = activeSelf };
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in components)
			{
				if (component != transform)
				{
					Component twin = (Component)Activator.CreateInstance(component.GetType());
					twin.gameObject = copy;
					copy.components.Add(twin);
					copies[component] = twin;
				}
			}
			foreach (Transform child in transform.children)
			{
				Transform twin = child.gameObject.Clone(copies).transform;
				twin.parentTransform = copy.transform;
				copy.transform.children.Add(twin);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The object's own and its descendants' components, active objects only, in hierarchy order.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// As above; with includeInactive, inactive objects count too.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(transform, found, includeInactive);
			return found.ToArray();
		}

		private static void Collect<T>(Transform node, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !node.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in node.gameObject.components)
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			foreach (Transform child in node.children)
			{
				Collect(child, found, includeInactive);
			}
		}
	}

	public class Behaviour : Component
	{
		private bool enabledSelf = true;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				enabledSelf = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool onEnableCalled;
		[NonSerialized] internal bool started;

		/// <summary>
		/// Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		/// <summary>
		/// Setting a new one puts the object last under it; null makes it a root.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform && Siblings.Contains(this))
				{
					return;
				}
				Siblings.Remove(this);
				parentTransform = value;
				Siblings.Add(this);
				Engine.Refresh(gameObject);
			}
		}

		public int childCount => children.Count;

		private List<Transform> Siblings => parentTransform == null ? Engine.roots : parentTransform.children;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// An index past the end puts the object last.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			Siblings.Remove(this);
			Siblings.Insert(Math.Min(index, Siblings.Count), this);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
