// Stands in for the Unity engine: the player loop that the host drives, with scenes, messages,
// coroutines, Instantiate and Destroy. The host registers scenes, steps frames and sends input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<string> _sceneNames = new List<string>();
		internal static string _pendingScene;

		private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _destroyQueue = new List<Object>();
		private static bool _loading;
		private static int _frame;

		// Simulated seconds since the host started.
		public static float time { get; private set; }

		public static string sceneName { get; private set; }

		public static event Action<string> SceneLoaded;

		// Scenes get their build index in the order they are first registered.
		public static void RegisterScene(string name, Action build)
		{
			if (!_sceneNames.Contains(name)) _sceneNames.Add(name);
			_builders[name] = build;
		}

		// Destroys the current scene and builds the named one; a scene with no builder is empty.
		public static void LoadScene(string name)
		{
			foreach (GameObject root in _objects.Where(go => go.transform.parent == null).ToList()) DestroyNow(root);
			_objects.Clear();
			_coroutines.Clear();
			_destroyQueue.Clear();
			sceneName = name;
			Action build;
			_loading = true;
			try { if (_builders.TryGetValue(name, out build)) build(); }
			finally { _loading = false; }
			foreach (GameObject root in _objects.Where(go => go.transform.parent == null).ToList()) Refresh(root);
			if (SceneLoaded != null) SceneLoaded(name);
		}

		// The active objects at the top of the scene, in the order they were made.
		public static List<GameObject> Roots()
		{
			return _objects.Where(go => go.transform.parent == null && go.activeInHierarchy).ToList();
		}

		// Marks an object as a prefab: it lives outside the scene and is only copied.
		public static GameObject Prefab(GameObject go)
		{
			go._prefab = true;
			return go;
		}

		public static void Press(KeyCode key)
		{
			Input._keysDown.Add(key);
			if (key == KeyCode.Backspace) Input.inputString += "\b";
			if (key == KeyCode.Return) Input.inputString += "\n";
		}

		public static void Type(string text) { Input.inputString += text; }

		public static void MouseButtonDown(int button) { Input._mouseDown[button] = true; }

		// Sends a mouse message such as OnMouseDown to every script on the object.
		public static void SendMouse(GameObject go, string message)
		{
			foreach (MonoBehaviour behaviour in go._components.OfType<MonoBehaviour>().ToList()) Invoke(behaviour, message);
		}

		// One frame: Start, Update, coroutines, end of frame, then destroys and a pending scene load.
		public static void Step(float deltaTime)
		{
			++_frame;
			time += deltaTime;
			foreach (Behaviour behaviour in Behaviours().Where(b => b._live && !b._started).ToList())
			{
				behaviour._started = true;
				Invoke(behaviour, "Start");
			}
			foreach (Behaviour behaviour in Behaviours().Where(b => b._started).ToList())
				if (behaviour._live) Invoke(behaviour, "Update");
			foreach (Coroutine routine in _coroutines.Where(c => !c._endOfFrame && c._frame < _frame && time >= c._resumeAt).ToList())
				if (_coroutines.Contains(routine)) Advance(routine);
			foreach (Coroutine routine in _coroutines.Where(c => c._endOfFrame).ToList())
				if (_coroutines.Contains(routine)) Advance(routine);
			foreach (Object obj in _destroyQueue.ToList()) DestroyNow(obj);
			_destroyQueue.Clear();
			Input._keysDown.Clear();
			Array.Clear(Input._mouseDown);
			Input.inputString = string.Empty;
			if (_pendingScene != null)
			{
				string name = _pendingScene;
				_pendingScene = null;
				LoadScene(name);
			}
		}

		private static IEnumerable<Behaviour> Behaviours() { return _objects.SelectMany(go => go._components.OfType<Behaviour>()); }

		// Calls a message method by name on the most derived class that declares it.
		internal static object Invoke(Behaviour target, string name)
		{
			string key = target.GetType().FullName + "." + name;
			MethodInfo method;
			if (!_methods.TryGetValue(key, out method))
			{
				for (System.Type type = target.GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				_methods[key] = method;
			}
			if (method == null) return null;
			try { return method.Invoke(target, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine("Exception in " + key + ": " + e.InnerException); }
			return null;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			List<GameObject> tree = new List<GameObject> { go };
			for (int i = 0; i < tree.Count; ++i) tree.AddRange(tree[i].transform._children.Select(child => child.gameObject));
			return tree;
		}

		internal static void Refresh(GameObject go)
		{
			foreach (GameObject part in Tree(go))
				foreach (Behaviour behaviour in part._components.OfType<Behaviour>().ToList()) Refresh(behaviour);
		}

		// Calls Awake when the object is first active, then OnEnable or OnDisable as its state changes.
		internal static void Refresh(Behaviour behaviour)
		{
			if (_loading || behaviour._destroyed || behaviour.gameObject._destroyed) return;
			bool active = behaviour.gameObject.activeInHierarchy;
			if (active && !behaviour._awoken)
			{
				behaviour._awoken = true;
				Invoke(behaviour, "Awake");
			}
			if (!active) _coroutines.RemoveAll(c => c._owner == behaviour);
			bool live = active && behaviour._enabled;
			if (live == behaviour._live) return;
			behaviour._live = live;
			Invoke(behaviour, live ? "OnEnable" : "OnDisable");
		}

		// Runs the routine up to its first yield, as Unity does.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			// On an inactive or destroyed owner the routine never runs. It is dropped without any
			// message and a Coroutine is still returned. Unity refuses to start a coroutine on an
			// inactive object and logs an error.
			Coroutine coroutine = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
			_coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string methodName)
		{
			_coroutines.RemoveAll(c => c._owner == owner && c._methodName == methodName);
		}

		private static void Advance(Coroutine coroutine)
		{
			bool more = false;
			if (!coroutine._owner._destroyed && coroutine._owner.gameObject.activeInHierarchy)
			{
				try { more = coroutine._routine.MoveNext(); }
				catch (Exception e) { Console.Error.WriteLine("Exception in coroutine of " + coroutine._owner.GetType().Name + ": " + e); }
			}
			if (!more)
			{
				_coroutines.Remove(coroutine);
				return;
			}
			object current = coroutine._routine.Current;
			coroutine._frame = _frame;
			coroutine._endOfFrame = current is WaitForEndOfFrame;
			coroutine._resumeAt = current is WaitForSeconds ? time + ((WaitForSeconds)current)._seconds : 0f;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !_destroyQueue.Contains(obj)) _destroyQueue.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is Component component)
			{
				component._destroyed = true;
				component.gameObject._components.Remove(component);
				if (component is Behaviour behaviour) Unload(new[] { behaviour });
				return;
			}
			GameObject go = (GameObject)obj;
			List<GameObject> tree = Tree(go).ToList();
			List<Behaviour> behaviours = tree.SelectMany(part => part._components.OfType<Behaviour>()).ToList();
			foreach (GameObject part in tree) part._destroyed = true;
			foreach (Behaviour behaviour in behaviours) behaviour._destroyed = true;
			Unload(behaviours);
			foreach (GameObject part in tree) _objects.Remove(part);
			if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
			_coroutines.RemoveAll(c => c._owner._destroyed);
		}

		private static void Unload(IEnumerable<Behaviour> behaviours)
		{
			foreach (Behaviour behaviour in behaviours.Where(b => b._live).ToList())
			{
				behaviour._live = false;
				Invoke(behaviour, "OnDisable");
			}
			foreach (Behaviour behaviour in behaviours.Where(b => b._awoken).ToList()) Invoke(behaviour, "OnDestroy");
		}

		// Copies a whole tree with its components' serialized fields; references inside the
		// tree point at the copies. Events are not copied.
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			Refresh(copy);
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy._activeSelf = source._activeSelf;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source._components.Where(c => !(c is Transform)))
			{
				Component part = (Component)Activator.CreateInstance(component.GetType(), true);
				part.gameObject = copy;
				if (component is Behaviour behaviour) ((Behaviour)part)._enabled = behaviour._enabled;
				copy._components.Add(part);
				map[component] = part;
			}
			foreach (Transform child in source.transform._children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform._parent = copy.transform;
				copy.transform._children.Add(childCopy.transform);
			}
			return copy;
		}

		private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (System.Type type = source.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engineType = type.Assembly == typeof(EngineHost).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					// This stub copies every public or [SerializeField] field whatever its type,
					// including readonly and [NonSerialized] ones. A List, dictionary or plain
					// class instance ends up shared by reference with the original. Unity's
					// Instantiate skips [NonSerialized] and non-serializable fields, gives lists
					// and serializable classes fresh copies, and remaps references inside lists as
					// well, while Remap here only follows Object arrays.
					if (!engineType && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					field.SetValue(copy, Remap(field.GetValue(source), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object obj && map.TryGetValue(obj, out mapped)) return mapped;
			if (value is Object[] array)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; ++i) result.SetValue(Remap(array[i], map), i);
				return result;
			}
			return value;
		}
	}
}
