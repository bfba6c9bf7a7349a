// Stands in for the Unity engine: a scene object that holds components and a place in the hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			_components.Add(transform);
			EngineHost._objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _activeSelf; } }

		// A prefab lives outside the scene, so it and its children are never active.
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || !_activeSelf) return false;
				Transform parent = transform.parent;
				return parent == null ? !_prefab : parent.gameObject.activeInHierarchy;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			_activeSelf = value;
			EngineHost.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in EngineHost.Tree(this)) go._activeSelf = state;
			EngineHost.Refresh(this);
		}

		public T GetComponent<T>() where T : class { return _components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }

		// Like Unity's default, components of inactive objects are left out unless asked for.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			return EngineHost.Tree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go._components.OfType<T>()).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			_components.Add(component);
			if (component is Behaviour behaviour) EngineHost.Refresh(behaviour);
			return component;
		}

		public static GameObject Find(string name)
		{
			// Only an exact name match is found in this stub, so a name containing '/' finds
			// nothing. Unity's GameObject.Find treats such a name as a path through the hierarchy.
			return EngineHost._objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}
}
