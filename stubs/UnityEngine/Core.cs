// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		[NonSerialized] internal string m_Name = string.Empty;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// Unity's null rules: a destroyed object equals null and is false as a bool.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity writes the type's full name, with its namespace, inside the brackets, but this
		/// gives only the short name.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			// This marks the root of a child's hierarchy as persistent, while Unity applies
			// DontDestroyOnLoad only to root objects and warns for others.
			go.transform.root.gameObject.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool m_Active = true, asset, persistent;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_Name = name;
			Attach(new Transform());
			Host.scene.Add(this);
		}

		internal T Attach<T>(T c) where T : Component { c.go = this; components.Add(c); return c; }

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			// Turning an object off runs nothing here, while Unity calls OnDisable on its active
			// behaviours.
			if (m_Active == value) return;
			m_Active = value;
			if (value && activeInHierarchy && !Host.building) Host.Wake(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public T AddComponent<T>() where T : Component
		{
			T c = Attach((T)Activator.CreateInstance(typeof(T), true));
			if (activeInHierarchy && !asset && !Host.building) Host.Wake(this);
			return c;
		}

		public static GameObject Find(string name)
		{
			// The whole name is compared, so a name with '/' matches nothing, while Unity reads it
			// as a path through the hierarchy.
			foreach (GameObject go in Host.scene.ToArray()) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that no object has gives null here, while Unity throws for a tag that is not
			// defined.
			foreach (GameObject go in Host.scene.ToArray()) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options, false); }
		public void BroadcastMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver, true); }

		void Send(string methodName, bool hasArg, object value, SendMessageOptions options, bool down)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			List<GameObject> targets = new List<GameObject> { this };
			for (int i = 0; down && i < targets.Count; i++)
				foreach (Transform child in targets[i].transform.children)
					if (child.gameObject.activeInHierarchy) targets.Add(child.gameObject);
			foreach (GameObject target in targets)
				foreach (Component c in target.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Host.Call((MonoBehaviour)c, methodName, hasArg, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so switching it calls no OnEnable or OnDisable, as Unity's
		/// property would.
		/// </summary>
		public bool enabled = true;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, false, null); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, true, value); }
		Coroutine StartByName(string methodName, bool hasArg, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, hasArg, value);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Host.StartCoroutine(this, (IEnumerator)Host.Invoke(this, m, hasArg, value), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Host.coroutines) if (co.owner == this && co.methodName == methodName) co.done = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] internal long teleportAt;
		internal Vector3 m_LocalPosition = Vector3.zero, m_LocalScale = Vector3.one;
		internal Quaternion m_LocalRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		internal void SetParentRaw(Transform value)
		{
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = value;
			if (value != null)
			{
				value.children.Add(this);
				if (value.gameObject.asset) Host.MarkAsset(gameObject);
			}
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name)
		{
			// Only direct children with exactly this name match, while Unity also accepts a path
			// such as "a/b".
			foreach (Transform t in children) if (t.name == name) return t;
			return null;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; teleportAt = ++Host.moveClock; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value.normalized; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value.normalized; }
		}
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
		}

		// Moves (unlike setting position) are swept by the physics step.
		void MoveBy(Vector3 worldDelta)
		{
			Vector3 target = position + worldDelta;
			m_LocalPosition = m_Parent == null ? target : m_Parent.InverseTransformPoint(target);
		}
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 v, Space space) { MoveBy(space == Space.Self ? rotation * v : v); }
		public void Rotate(Vector3 euler) { localRotation = m_LocalRotation * Quaternion.Euler(euler.x, euler.y, euler.z); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			MoveBy(point + q * (position - point) - position);
			rotation = q * rotation;
		}
	}
}
