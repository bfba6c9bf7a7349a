// Stands in for the Unity engine: the base of engine objects, with Instantiate and Destroy.
namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;

		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }

		// Removed at the end of the frame, as in Unity.
		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public override string ToString() { return name; }
	}
}
