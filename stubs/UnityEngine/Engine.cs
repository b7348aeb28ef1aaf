// Stand-in for Unity: the player loop that Unity runs inside the engine. Not part of Unity's API;
// the host program (stubs/Player) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<GameObject> destroyed = new List<GameObject>();
		private static GameObject prefabHolder;

		/// <summary>
		/// What was logged, played or opened, exceptions in messages included, as Unity's console keeps it.
		/// </summary>
		public static readonly List<string> Log = new List<string>();

		public static bool QuitRequested { get; internal set; }

		public static IReadOnlyList<Transform> Roots => roots;

		/// <summary>
		/// Empties the scene, as a new launch has it.
		/// </summary>
		public static void Reset()
		{
			roots.Clear();
			keysDown.Clear();
			prefabs.Clear();
			pendingStarts.Clear();
			routines.Clear();
			destroyed.Clear();
			prefabHolder = null;
			Log.Clear();
			QuitRequested = false;
			Time.time = 0;
			Time.timeScale = 1;
		}

		/// <summary>
		/// Prefabs sit outside the scene, under an inactive holder, so they run no messages.
		/// </summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			if (prefabHolder == null)
			{
				prefabHolder = new GameObject("Prefabs");
				prefabHolder.SetActive(false);
			}
			prefab.transform.parent = prefabHolder.transform;
			prefabs[path] = prefab;
		}

		internal static GameObject Prefab(string path)
		{
			return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}

		/// <summary>
		/// The key counts as pressed during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		/// <summary>
		/// One frame: pending Starts, Updates, coroutines, then the deferred destroys.
		/// </summary>
		public static void Frame(float step)
		{
			Time.time += step * Time.timeScale;
			MonoBehaviour[] starting = pendingStarts.ToArray();
			pendingStarts.Clear();
			foreach (MonoBehaviour behaviour in starting)
			{
				if (behaviour.onEnableCalled && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
			{
				if (behaviour.onEnableCalled && behaviour.started)
				{
					Send(behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.Owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (Time.time >= routine.ResumeAt)
				{
					Step(routine);
				}
			}
			foreach (GameObject gameObject in destroyed.ToArray())
			{
				Remove(gameObject);
			}
			destroyed.Clear();
			keysDown.Clear();
		}

		/// <summary>
		/// The components of active objects in the scene, in hierarchy order.
		/// </summary>
		public static List<T> Active<T>()
		{
			List<T> found = new List<T>();
			foreach (Transform root in roots.ToArray())
			{
				found.AddRange(root.GetComponentsInChildren<T>());
			}
			return found;
		}

		/// <summary>
		/// Calls a method as Unity calls a message or a button's handler: an exception is logged and
		/// the frame goes on.
		/// </summary>
		public static void Call(object target, MethodInfo method, params object[] arguments)
		{
			try
			{
				method.Invoke(target, arguments);
			}
			catch (TargetInvocationException exception)
			{
				Log.Add("Exception in " + target.GetType().Name + "." + method.Name + ": " + exception.InnerException);
			}
		}

		/// <summary>
		/// Runs Awake, OnEnable and OnDisable where the object and its subtree changed state.
		/// </summary>
		internal static void Refresh(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					if (gameObject.activeInHierarchy && !behaviour.awoken)
					{
						behaviour.awoken = true;
						Send(behaviour, "Awake");
					}
					bool enable = gameObject.activeInHierarchy && behaviour.enabled;
					if (enable && !behaviour.onEnableCalled)
					{
						behaviour.onEnableCalled = true;
						Send(behaviour, "OnEnable");
						if (!behaviour.started)
						{
							pendingStarts.Add(behaviour);
						}
					}
					else if (!enable && behaviour.onEnableCalled)
					{
						behaviour.onEnableCalled = false;
						Send(behaviour, "OnDisable");
					}
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Destroy(GameObject gameObject)
		{
			destroyed.Add(gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine started = new Routine { Owner = owner, Body = routine };
			routines.Add(started);
			Step(started);
		}

		private static void Step(Routine routine)
		{
			bool more = false;
			try
			{
				more = routine.Body.MoveNext();
			}
			catch (Exception exception)
			{
				Log.Add("Exception in " + routine.Owner.GetType().Name + " coroutine: " + exception);
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
			routine.ResumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}

		private static void Remove(GameObject gameObject)
		{
			if (gameObject.destroyed)
			{
				return;
			}
			gameObject.destroyed = true;
			Refresh(gameObject);
			foreach (MonoBehaviour behaviour in Awoken(gameObject.transform, new List<MonoBehaviour>()))
			{
				Send(behaviour, "OnDestroy");
			}
			(gameObject.transform.parent == null ? roots : gameObject.transform.parent.children).Remove(gameObject.transform);
		}

		private static List<MonoBehaviour> Awoken(Transform node, List<MonoBehaviour> found)
		{
			foreach (Component component in node.gameObject.components)
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken)
				{
					found.Add(behaviour);
				}
			}
			foreach (Transform child in node.children)
			{
				Awoken(child, found);
			}
			return found;
		}

		private static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
			{
				Call(behaviour, method);
			}
		}

		private class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public float ResumeAt;
		}
	}
}
