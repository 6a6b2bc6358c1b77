// The host's entry into the engine stand-in: registers scenes, runs frames of 1/60 s, passes on
// the pointer, keyboard text and GUI clicks, and resets everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static HashSet<KeyValuePair<long, long>> touching = new HashSet<KeyValuePair<long, long>>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static bool building, echo;
		internal static int? pendingLoad;
		internal static long moveClock;
		internal static Vector2? guiClick;
		internal static Rect? guiFocus;
		internal static string guiText;
		internal static TouchScreenKeyboard keyboard;
		internal static List<string> log = new List<string>();
		static bool pointerHeld;

		public const float FrameTime = 1f / 60f;
		public static int frameCount { get; private set; }
		/// <summary>Every line logged since the last reset.</summary>
		public static IList<string> Log { get { return log; } }
		/// <summary>Whether log lines also go to standard output.</summary>
		public static bool Echo { get { return echo; } set { echo = value; } }
		public static IEnumerable<GameObject> Objects { get { return scene.ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) DestroyNow(go);
			scene.Clear(); coroutines.Clear(); destroyQueue.Clear(); touching.Clear(); scenes.Clear(); log.Clear();
			PlayerPrefs.ints.Clear(); Social.best.Clear();
			pendingLoad = null; guiClick = null; guiFocus = null; guiText = null; keyboard = null; pointerHeld = false;
			Input.held = Input.down = Input.up = false; Input.mousePosition = Vector3.zero;
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; frameCount = 0;
			Screen.width = 640; Screen.height = 960;
			Application.loadedLevelName = null;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		public static void LoadScene(string name) { Load(SceneIndex(name)); }

		/// <summary>Turns a built object into an asset (a prefab): never updated, found, hit or collided, kept across loads.</summary>
		public static T Asset<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			MarkAsset(go);
			return obj;
		}
		internal static void MarkAsset(GameObject go)
		{
			go.asset = true;
			scene.Remove(go);
			foreach (Transform t in go.transform.children) MarkAsset(t.gameObject);
		}

		/// <summary>Sets the pointer (screen pixels from the bottom left) and whether it is pressed, for the next frame.</summary>
		public static void SetPointer(Vector2 position, bool pressed)
		{
			Input.mousePosition = new Vector3(position.x, position.y, 0);
			pointerHeld = pressed;
		}
		/// <summary>Clicks an OnGUI point (from the top left) in the next frame.</summary>
		public static void ClickGUI(Vector2 point) { guiClick = point; }
		/// <summary>Types into the open keyboard (and closes it), else into the GUI field clicked last; false when neither takes it.</summary>
		public static bool Type(string text)
		{
			if (keyboard != null && !keyboard.done) { keyboard.text = text; keyboard.done = true; return true; }
			if (!guiFocus.HasValue) return false;
			guiText = text;
			return true;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			// Each frame moves exactly 1/60 s of game time, times timeScale, unlike Unity, where
			// the frame time follows the real frame rate.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = pointerHeld && !Input.held;
			Input.up = !pointerHeld && Input.held;
			Input.held = pointerHeld;

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.enabled && Alive(mb))
				{
					mb.started = true;
					Call(mb, "Start", false, null);
				}
			PhysicsStep();
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && Alive(mb)) Call(mb, "Update", false, null);
			StepCoroutines();
			// OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI event
			// (at least layout and repaint).
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && Alive(mb)) Call(mb, "OnGUI", false, null);
			guiClick = null;

			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time + 1e-4f) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (pendingLoad.HasValue) { int index = pendingLoad.Value; pendingLoad = null; Load(index); }
		}

		static bool Alive(Component c) { return !c.destroyed && c.go.activeInHierarchy; }
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Load(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.Log("Level " + index + " couldn't be loaded"); return; }
			foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null && !go.persistent) DestroyNow(go);
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject go in scene.ToArray()) if (go.activeInHierarchy) Wake(go);
		}

		// Awake for every component of an active object that has not had it yet.
		internal static void Wake(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy || go.asset) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && !c.destroyed)
				{
					((MonoBehaviour)c).awoken = true;
					Call((MonoBehaviour)c, "Awake", false, null);
				}
			foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				if (obj is Component) ((Component)obj).go.components.Remove((Component)obj);
				return;
			}
			foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			scene.Remove(go);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject root = CloneTree(src, null, map);
			building = wasBuilding;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.m_LocalPosition = position ?? src.transform.position;
			root.transform.m_LocalRotation = rotation ?? src.transform.rotation;
			root.m_Active = src.activeSelf;
			if (!building) Wake(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, m_Active = src.m_Active };
			map[src] = go;
			foreach (Component c in src.components)
				map[c] = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			go.transform.m_LocalPosition = src.transform.m_LocalPosition;
			go.transform.m_LocalRotation = src.transform.m_LocalRotation;
			go.transform.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null) go.transform.SetParentRaw(parent);
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what Unity serializes: the engine's own fields, and public or [SerializeField]
		// fields of scripts; references inside the cloned hierarchy point at their clones.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (t.Assembly != typeof(Object).Assembly && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}
		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (c is Collider && ((Collider)c).enabled) yield return (Collider)c;
		}

		// Bodies move by their velocity; a pair of colliders, one of them with a body, gets
		// OnTriggerEnter on both sides the frame their boxes start to touch. A box is swept from
		// where it was the frame before, unless it (or a parent) was placed there directly.
		static void PhysicsStep()
		{
			foreach (GameObject go in scene.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				// Velocity is applied with no gravity, drag or rotation, unlike a Unity Rigidbody,
				// whose useGravity is true by default.
				if (body != null && go.activeInHierarchy && body.velocity != Vector3.zero) go.transform.Translate(body.velocity * Time.deltaTime, Space.World);
			}
			List<Collider> all = new List<Collider>(Colliders());
			Dictionary<Collider, Bounds> swept = new Dictionary<Collider, Bounds>();
			foreach (Collider c in all)
			{
				Bounds now = c.bounds;
				bool placed = c.prevAt < 0;
				for (Transform t = c.transform; t != null && !placed; t = t.parent) placed = t.teleportAt > c.prevAt;
				swept[c] = placed ? now : now.Union(c.prev);
				c.prev = now;
				c.prevAt = moveClock;
			}
			HashSet<KeyValuePair<long, long>> now2 = new HashSet<KeyValuePair<long, long>>();
			List<KeyValuePair<Collider, Collider>> enter = new List<KeyValuePair<Collider, Collider>>();
			List<int> bodies = new List<int>();
			for (int i = 0; i < all.Count; i++) if (all[i].GetComponent<Rigidbody>() != null) bodies.Add(i);
			foreach (int i in bodies)
				for (int j = 0; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.go == b.go || (j < i && bodies.Contains(j))) continue;
					if (!swept[a].Overlaps(swept[b])) continue;
					KeyValuePair<long, long> key = new KeyValuePair<long, long>(Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					now2.Add(key);
					if (!touching.Contains(key)) enter.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			touching = now2;
			foreach (KeyValuePair<Collider, Collider> pair in enter)
			{
				Trigger(pair.Key, pair.Value);
				Trigger(pair.Value, pair.Key);
			}
		}
		static void Trigger(Collider self, Collider other)
		{
			// OnTriggerEnter is sent for any overlapping pair in which one side has a body, and no
			// trigger flag is checked. Unity sends it only when one of the colliders is a trigger,
			// and sends OnCollisionEnter otherwise. There are no Stay or Exit messages here.
			if (!self.destroyed && !other.destroyed) self.go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName, lastFrame = frameCount };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == frameCount) continue;
				if (co.wait is WaitForSeconds && Time.time + 1e-4f < co.resumeAt) continue;
				// A yielded WWW blocks the frame here until its request ends, unlike Unity, which
				// keeps running frames and resumes the coroutine once the download is done.
				if (co.wait is WWW) ((WWW)co.wait).Wait();
				co.lastFrame = frameCount;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (co.done || !co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Report(e); return; }
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)co.wait).seconds;
		}

		// Calls every method of that name on a script (public or not, inherited too); one that
		// returns IEnumerator is started as a coroutine. False when the script has none.
		internal static bool Call(MonoBehaviour mb, string name, bool hasArg, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, hasArg, value);
			if (m == null) return false;
			object result = Invoke(mb, m, hasArg, value);
			if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, name);
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool hasArg, object value)
		{
			MethodInfo[] found;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0 || (hasArg && Convertible(value, ps[0].ParameterType)) || ps[0].IsOptional) return m;
			}
			return null;
		}
		static bool Convertible(object value, Type type)
		{
			if (value == null) return !type.IsValueType;
			return type.IsInstanceOfType(value) || (value is IConvertible && type.IsPrimitive);
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, bool hasArg, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { !hasArg ? ps[0].DefaultValue : ps[0].ParameterType.IsInstanceOfType(value) || value == null ? value : Convert.ChangeType(value, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		// As Unity does, an exception in a script is logged and the frame goes on.
		static void Report(Exception e)
		{
			string where = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
			// Only the type, the message and the first stack line are logged, unlike Unity, whose
			// exception log carries the whole stack.
			Debug.Log("[Exception] " + e.GetType().Name + ": " + e.Message + " " + where);
		}
	}
}
