// Stands in for the Unity engine: Component, Behaviour, MonoBehaviour and the built-in components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		// The legacy shortcut to the Animation on the same object.
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _live;
		internal bool _awoken;
		internal bool _started;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; EngineHost.Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.StartCoroutine(this, (IEnumerator)EngineHost.Invoke(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName) { EngineHost.StopCoroutine(this, methodName); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal int _frame;
		internal float _resumeAt;
		internal bool _endOfFrame;
	}

	// Positions are kept in world space; a child does not follow when its parent moves.
	public sealed class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				EngineHost.Refresh(gameObject);
			}
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index) { return _children[index]; }

		public Transform FindChild(string name) { return _children.FirstOrDefault(child => child.name == name); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// Reading material gives back the stored object itself in this stub, so renderers given
		/// the same Material share it; Unity's Renderer.material instead hands each renderer its
		/// own copy of a shared material.
		/// </summary>
		public Material material { get; set; }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
	}

	public sealed class AnimationState
	{
		public string name;
		public float length;
	}

	// Plays named clips on the simulated clock; nothing is drawn.
	public sealed class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> _clips = new Dictionary<string, AnimationState>();
		private AnimationState _playing;
		private float _endTime;

		public AnimationState this[string name]
		{
			get { AnimationState state; return _clips.TryGetValue(name, out state) ? state : null; }
		}

		public void AddClip(string name, float length) { _clips[name] = new AnimationState { name = name, length = length }; }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			_playing = state;
			_endTime = EngineHost.time + state.length;
			return true;
		}

		public void Stop() { _playing = null; }

		public bool isPlaying { get { return _playing != null && EngineHost.time < _endTime; } }
	}
}
