// Stand-in for the Unity player loop: the host side of the engine stand-in. It keeps the scene's
// objects, loads a scene that the host registered by name (its objects are built in code), runs
// frames at a fixed step (Start, FixedUpdate and physics, Update, invokes and coroutines,
// LateUpdate, OnGUI, end of frame, destroys), copies prefabs, and takes the host's input
// (joystick drag, keys, taps). What the game logs is printed and kept in Host.log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Timed
		{
			public GameObject target;
			public string method, boolName;
			public float due, repeat;
		}

		public const float FrameStep = 0.02f;

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Timed> messages = new List<Timed> ();
		internal static string pendingScene;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static bool loading;
		static float fixedTime;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static Dictionary<MethodInfo, Action<object>> callers = new Dictionary<MethodInfo, Action<object>> ();

		/// <summary>The joystick drag (x right, y forward, each -1..1), read by EasyMobileJoystick.</summary>
		public static Vector2 drag;
		/// <summary>What the scripts drew with GUI.DrawTexture in the last frame.</summary>
		public static List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>> ();
		/// <summary>Every line the game printed, and every exception a script threw.</summary>
		public static List<string> log = new List<string> ();
		public static List<Exception> errors = new List<Exception> ();
		public static bool echo = true;
		public static string currentScene;

		public static void RegisterScene (string name, Action build) { scenes [name] = build; }

		/// <summary>Registers a prefab that Resources.Load finds under that path; it stays out of the scene.</summary>
		public static GameObject Prefab (string path, GameObject prefab)
		{
			MakeAsset (prefab);
			Resources.loaded [path] = prefab;
			return prefab;
		}

		public static void Key (string key) { Input.keysDown.Add (key); }

		public static void Tap (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.mouseDown = true;
		}

		public static IEnumerable<GameObject> SceneObjects ()
		{
			return objects.Where (g => !g.destroyed && !Root (g).asset).ToList ();
		}

		internal static void Print (string line)
		{
			log.Add (line);
			if (echo)
				Console.WriteLine (line);
		}

		static GameObject Root (GameObject g)
		{
			Transform t = g.transform;
			while (t.parent is not null)
				t = t.parent;
			return t.gameObject;
		}

		internal static void MakeAsset (GameObject prefab)
		{
			prefab.asset = true;
			prefab.transform.parent = null;
		}

		internal static void Load (string name)
		{
			foreach (GameObject g in objects.Where (g => !Root (g).asset))
				Kill (g);
			objects.RemoveAll (g => g.destroyed || !Root (g).asset);
			// Prefabs registered with Prefab are cleared on every scene load, unlike in Unity,
			// where Resources assets can be loaded in any scene.
			Resources.loaded.Clear ();
			messages.Clear ();
			doomed.Clear ();
			coroutines.Clear ();
			Physics.Reset ();
			currentScene = name;
			loading = true;
			try {
				scenes [name] ();
			} finally {
				loading = false;
			}
			foreach (GameObject g in SceneObjects ().Where (g => g.transform.parent is null))
				AwakeTree (g);
		}

		/// <summary>Runs frames for that many seconds of real time.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < (int)Math.Round (seconds / FrameStep); i++)
				Frame ();
		}

		public static void Frame ()
		{
			// Time advances by exactly FrameStep times timeScale each frame, unlike in Unity,
			// where deltaTime follows the real frame time.
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameStep;
			StartPending ();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each ("FixedUpdate");
				Physics.Step ();
				Time.deltaTime = frameDelta;
			}
			Each ("Update");
			RunInvokes ();
			Resume (false);
			Each ("LateUpdate");
			drawn.Clear ();
			Each ("OnGUI");
			Resume (true);
			foreach (var d in doomed.Where (d => d.Value <= Time.time).ToList ()) {
				doomed.Remove (d);
				Kill (d.Key);
			}
			objects.RemoveAll (g => g.destroyed);
			Input.keysDown.Clear ();
			Input.mouseDown = false;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load (scene);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			return SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void StartPending ()
		{
			List<MonoBehaviour> pending;
			while ((pending = Live ().Where (m => m.enabled && !m.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour m in pending) {
					if (!m.alive || m.started)
						continue;
					m.started = true;
					Call (m, "Start", null);
				}
			}
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour m in Live ()) {
				if (m.alive && m.enabled && m.started && m.gameObject.activeInHierarchy)
					Call (m, message, null);
			}
		}

		static void RunInvokes ()
		{
			foreach (MonoBehaviour m in Live ()) {
				foreach (Timed t in m.invokes.Where (t => t.due <= Time.time).ToList ()) {
					if (!m.alive || !m.invokes.Contains (t))
						continue;
					if (t.repeat > 0)
						t.due += t.repeat;
					else
						m.invokes.Remove (t);
					Call (m, t.method, null);
				}
			}
			foreach (Timed t in messages.Where (t => t.due <= Time.time).ToList ()) {
				messages.Remove (t);
				// A looping clip's event (repeat above 0) comes again only while its bool stays true.
				if (!t.target || t.repeat > 0 && !t.target.GetComponent<Animator> ().GetBool (t.boolName))
					continue;
				if (t.repeat > 0) {
					t.due += t.repeat;
					messages.Add (t);
				}
				t.target.SendMessage (t.method, null, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Step (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Fail (e);
				more = false;
			}
			coroutines.Remove (c);
			if (more) {
				c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
				coroutines.Add (c);
			}
		}

		static void Resume (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.Where (c => c.atEndOfFrame == endOfFrame).ToList ()) {
				if (c.routine.Current is WaitForSecondsRealtime w && w.due > Time.realtimeSinceStartup)
					continue;
				if (c.owner.alive && c.owner.gameObject.activeInHierarchy)
					Step (c);
				else if (!c.owner.alive)
					coroutines.Remove (c);
			}
		}

		internal static void StopCoroutines (MonoBehaviour owner) { coroutines.RemoveAll (c => c.owner == owner); }

		internal static void ScheduleDestroy (Object obj, float t) { doomed.Add (new KeyValuePair<Object, float> (obj, Time.time + t)); }

		static void Kill (Object obj)
		{
			if (!obj)
				return;
			obj.destroyed = true;
			GameObject g = obj as GameObject;
			if (g is not null) {
				foreach (Component c in g.components)
					c.destroyed = true;
				foreach (Transform child in g.transform.children.ToList ())
					Kill (child.gameObject);
				if (g.transform.parent is not null)
					g.transform.parent.children.Remove (g.transform);
			} else if (obj is Component) {
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
		}

		/// <summary>AddComponent on a live object wakes the script at once.</summary>
		internal static void Added (Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && !loading && !Root (c.gameObject).asset && c.gameObject.activeInHierarchy)
				Wake (m);
		}

		internal static void AwakeTree (GameObject g)
		{
			if (loading || Root (g).asset || !g.activeInHierarchy)
				return;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToList ())
				Wake (m);
			foreach (Animator a in g.components.OfType<Animator> ().Where (a => !a.played))
				a.Play (null);
			foreach (Transform child in g.transform.children.ToList ())
				AwakeTree (child.gameObject);
		}

		static void Wake (MonoBehaviour m)
		{
			if (m.awoken)
				return;
			m.awoken = true;
			Call (m, "Awake", null);
		}

		/// <summary>Instantiate: a fresh copy whose references into the original point into the copy.</summary>
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = Copy (source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (Component c in map.Values.OfType<Component> ())
				Remap (c, map);
			AwakeTree (copy);
			return map [original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject (source.name);
			g.tag = source.tag;
			g.SetActive (source.activeSelf);
			map [source] = g;
			map [source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component c2 = (Component)c.ShallowCopy ();
				c2.Cloned ();
				c2.gameObject = g;
				g.components.Add (c2);
				map [c] = c2;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = Copy (child.gameObject, map);
				childCopy.transform.parent = g.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return g;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					Object o = v as Object;
					if (o is not null && map.ContainsKey (o))
						f.SetValue (c, map [o]);
					Array a = v as Array;
					if (a != null && typeof (Object).IsAssignableFrom (f.FieldType.GetElementType ())) {
						Array a2 = (Array)a.Clone ();
						for (int i = 0; i < a2.Length; i++) {
							Object e = a2.GetValue (i) as Object;
							if (e is not null && map.ContainsKey (e))
								a2.SetValue (map [e], i);
						}
						f.SetValue (c, a2);
					}
				}
			}
		}

		/// <summary>Calls a script method by name (private too) with no argument or one; false when it has none.</summary>
		internal static bool Call (MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = Method (m.GetType (), name);
			if (mi == null)
				return false;
			try {
				ParameterInfo[] ps = mi.GetParameters ();
				if (ps.Length == 0) {
					if (mi.ReturnType == typeof (IEnumerator)) {
						m.StartCoroutine ((IEnumerator)mi.Invoke (m, null));
						return true;
					}
					Action<object> call;
					if (!callers.TryGetValue (mi, out call)) {
						ParameterExpression p = Expression.Parameter (typeof (object));
						call = Expression.Lambda<Action<object>> (Expression.Call (Expression.Convert (p, mi.DeclaringType), mi), p).Compile ();
						callers [mi] = call;
					}
					call (m);
				} else {
					object a = arg;
					Type pt = ps [0].ParameterType;
					if (a != null && !pt.IsInstanceOfType (a) && a is IConvertible)
						a = Convert.ChangeType (a, pt);
					mi.Invoke (m, new[] { a });
				}
			} catch (TargetInvocationException e) {
				Fail (e.InnerException);
			} catch (Exception e) {
				Fail (e);
			}
			return true;
		}

		static MethodInfo Method (Type type, string name)
		{
			MethodInfo mi;
			if (!methods.TryGetValue ((type, name), out mi)) {
				for (Type t = type; mi == null && t != typeof (MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [(type, name)] = mi;
			}
			return mi;
		}

		/// <summary>As in Unity, a script's exception is logged and the game goes on.</summary>
		static void Fail (Exception e)
		{
			errors.Add (e);
			// Only the first line of the stack trace is kept, whereas Unity's console shows the
			// whole trace.
			Print ("Exception: " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ());
		}
	}
}
