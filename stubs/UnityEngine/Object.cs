// Stand-in for the Unity engine: objects, components, the 2D transform hierarchy and activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// There is no == overload here, so a destroyed object still differs from null, unlike in
	/// Unity, where it compares equal to null.
	/// </summary>
	public class Object
	{
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy(Object obj)
		{
			// A component is detached at once here and gets no OnDestroy call, while Unity calls
			// OnDestroy and removes it only after the current Update loop.
			if(obj is GameObject)
				EngineHost.destroyQueue.Add((GameObject)obj);
			else if(obj is Component)
				((Component)obj).gameObject.components.Remove((Component)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			(obj is Component ? ((Component)obj).gameObject : (GameObject)obj).kept = true;
		}

		// Copies the original's whole hierarchy; fields that point into it point into the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach(KeyValuePair<Object, Object> pair in map)
			{
				if(!(pair.Key is Component) || pair.Key is Transform)
					continue;
				for(Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Lists and other plain reference fields reach the copy as the same
						// instance here, and array elements that point outside the hierarchy stay
						// shared, whereas Unity serializes such fields so the copy gets its own.
						if(f.IsPublic || f.IsDefined(typeof(SerializeField)))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
				}
			}
			if(copy.activeSelf && !EngineHost.loading)
				EngineHost.Activate(copy, false);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localAngle = source.transform.localAngle;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach(Component c in source.components)
			{
				if(!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach(Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if(value is Object && map.ContainsKey((Object)value))
				return map[(Object)value];
			Array array = value as Array;
			if(array == null)
				return value;
			Array result = (Array)array.Clone();
			for(int i = 0; i < array.Length; i++)
				result.SetValue(Remap(array.GetValue(i), map), i);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public Transform transform;
		public bool activeSelf { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Outside a scene load, a component added to an active object is woken at once.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			if(!EngineHost.loading && activeInHierarchy && c is MonoBehaviour)
				EngineHost.Wake((MonoBehaviour)(Component)c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
			{
				if(c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public void SetActive(bool value)
		{
			if(value == activeSelf)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if(wasActive != activeInHierarchy && !EngineHost.loading)
			{
				if(value)
					EngineHost.Activate(this, false);
				else
					EngineHost.Deactivate(this);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if(!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			foreach(Component c in t.gameObject.components)
			{
				if(c is T)
					found.Add((T)(object)c);
			}
			foreach(Transform child in t.children)
				Collect(child, includeInactive, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	// A 2D transform: position, rotation about z and scale, relative to its parent.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal float localAngle;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				float angle = worldAngle;
				SetParent(value);
				position = world;
				eulerAngles = new Vector3(0, 0, angle);
			}
		}

		internal void SetParent(Transform value)
		{
			if(_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if(value != null)
				value.children.Add(this);
		}

		float worldAngle { get { return localAngle + (_parent == null ? 0 : _parent.worldAngle); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, ((worldAngle % 360) + 360) % 360); }
			set { localAngle = value.z - (_parent == null ? 0 : _parent.worldAngle); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + Rotate(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), localAngle);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Rotate((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition, -localAngle);
			return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
		}

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			double a = degrees * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here only changes the field; in Unity it is a property that also calls
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakeCalled, startCalled;

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartCoroutine(this, routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
