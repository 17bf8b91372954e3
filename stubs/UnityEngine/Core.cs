// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, ScriptableObject, PropertyAttribute and coroutines. The lifecycle itself
// (Awake, Start, Update, OnGUI, destroys, scene loads) is run by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _Destroyed;
		private string _Name = "";

		public virtual string name { get { return _Name; } set { _Name = value; } }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._Destroyed; }
		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && _Destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroys at the end of the frame, with the children of a GameObject.</summary>
		public static void Destroy(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyLater(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject._Keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)PlayerLoop.Clone(AsGameObject(original));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject go = PlayerLoop.Clone(AsGameObject(original), position, rotation);
			return (T)(Object)go;
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub, and a Component throws
		/// InvalidCastException. Unity clones a component's GameObject and returns the copy of that
		/// component.
		/// </summary>
		private static GameObject AsGameObject(Object o) { return (GameObject)o; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in PlayerLoop.Live()) {
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

	}

	public class ScriptableObject : Object
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _Components = new List<Component>();
		internal bool _Keep;
		private bool _Active = true;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		/// <summary>Host: a UI object gets a RectTransform.</summary>
		public GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			Attach(transform);
			PlayerLoop.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			_Components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _Active; } }
		public bool activeInHierarchy
		{
			get { return _Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			_Active = value;
			if (value) PlayerLoop.Awaken(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			PlayerLoop.Awaken(this);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return _Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._Destroyed);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return _Components.Where(c => c is T && !c._Destroyed).Cast<T>().ToArray(); }

		/// <summary>Calls the named method, private ones too, on every script of the object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in _Components.ToArray()) {
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>A path ("a/b/c") starts at an active root and goes on like Transform.Find.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in PlayerLoop.Live()) {
				if (parts.Length == 1) {
					if (go.name == name && go.activeInHierarchy) return go;
				}
				else if (go.transform.parent == null && go.name == parts[0] && go.activeSelf) {
					Transform t = go.transform.Find(parts[1]);
					if (t != null) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		/// <summary>Called on a fresh clone after its fields were copied, to renew its own state.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _Awoken, _Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			PlayerLoop.Step(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(c => c.Routine == routine); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(c => c.Owner == this); }
	}

	public class Coroutine
	{
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Routine;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Routine = routine; }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _Parent;
		internal readonly List<Transform> _Children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent { get { return _Parent; } set { SetParent(value, true); } }
		public Transform root { get { return _Parent == null ? this : _Parent.root; } }
		public int childCount { get { return _Children.Count; } }
		public Transform GetChild(int index) { return _Children[index]; }
		public IEnumerator GetEnumerator() { return _Children.ToList().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (_Parent != null) _Parent._Children.Remove(this);
			_Parent = p;
			if (p != null) p._Children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (p != null && gameObject.activeInHierarchy) PlayerLoop.Awaken(gameObject);
		}

		public Vector3 position
		{
			get { return _Parent == null ? localPosition : _Parent.position + _Parent.rotation * localPosition; }
			set { localPosition = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * (value - _Parent.position); }
		}

		public Quaternion rotation
		{
			get { return _Parent == null ? localRotation : _Parent.rotation * localRotation; }
			set { localRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
		}

		/// <summary>
		/// This stub only reads it, while Unity's localEulerAngles can also be set.
		/// </summary>
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Quaternion inv = Quaternion.Inverse(rotation);
				return Matrix4x4.Rigid(inv, -(inv * position));
			}
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>A name or a path of names; inactive children are found too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t._Children.FirstOrDefault(c => c.gameObject.name == part && !c._Destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
