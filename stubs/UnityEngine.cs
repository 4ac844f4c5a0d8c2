// Stand-in for the Unity engine (UnityEngine): objects, components, the MonoBehaviour life cycle,
// time, animator parameters, audio, textures and immediate-mode GUI, without a renderer. Only the
// members that the scripts use; the frame loop and scene handling live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextureFormat { RGB24 }

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		/// <summary>As in Unity, a destroyed object counts as null.</summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && o.alive; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0); }

		public static void Destroy (Object obj, float t)
		{
			if (obj)
				Host.ScheduleDestroy (obj, t);
		}

		public static void DestroyObject (Object obj) { Destroy (obj, 0); }

		public static Object Instantiate (Object original) { return Host.Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone (original, position, rotation);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Host.SceneObjects ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault (c => c);
		}

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool asset;
		bool active = true;
		readonly Transform ownTransform;

		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = new Transform ();
			ownTransform.gameObject = this;
			components.Add (ownTransform);
			Host.objects.Add (this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Host.AwakeTree (this);
		}

		/// <summary>
		/// Any tag string is simply compared here, while Unity throws when the tag is not defined
		/// in its tag list.
		/// </summary>
		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component
		{
			T c = (T)Activator.CreateInstance (typeof (T));
			c.gameObject = this;
			components.Add (c);
			Host.Added (c);
			return c;
		}

		public T GetComponent<T> () { return components.Where (c => c.alive).OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.Where (c => c.alive).OfType<T> ().ToArray (); }

		public T GetComponentInChildren<T> ()
		{
			T own = GetComponent<T> ();
			if (own != null)
				return own;
			foreach (Transform child in transform.children) {
				if (!child.gameObject.activeSelf)
					continue;
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}

		public T GetComponentInParent<T> ()
		{
			// Every ancestor is searched, active or not, whereas Unity's GetComponentInParent by
			// default skips inactive GameObjects.
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default (T);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls every method of that name (private ones too) on this object's scripts.</summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToList ()) {
					if (mb.alive && Host.Call (mb, methodName, value))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) { return Host.SceneObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.SceneObjects ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool alive { get { return !destroyed && (gameObject is null || !gameObject.destroyed); } }

		public override string name { get { return gameObject is not null ? gameObject.name : base.name; } set { if (gameObject is not null) gameObject.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }

		public bool CompareTag (string t) { return gameObject.CompareTag (t); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { gameObject.SendMessage (methodName, value, options); }

		/// <summary>Called on a copy made by Instantiate, before its references are pointed into the copy.</summary>
		internal virtual void Cloned () { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform is not null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value is not null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position {
			get { return parentTransform is null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Rotates about the object's own axes.</summary>
		public void Rotate (float x, float y, float z) { localRot = localRot * Quaternion.Euler (x, y, z); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position += TransformDirection (translation); }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		/// <summary>
		/// Only direct children are matched, by exact name; Unity's Transform.Find also follows a
		/// path such as "a/b".
		/// </summary>
		public Transform FindChild (string childName) { return children.FirstOrDefault (c => c.name == childName); }

		internal override void Cloned () { children = new List<Transform> (); parentTransform = null; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Host.Timed> invokes = new List<Host.Timed> ();

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Host.Timed { method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke () { invokes.Clear (); }

		public void CancelInvoke (string methodName) { invokes.RemoveAll (t => t.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			// There is no check that the object is active; Unity refuses to start a coroutine on
			// an inactive GameObject and logs an error.
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.Step (c);
			return c;
		}

		public void StopAllCoroutines () { Host.StopCoroutines (this); }

		internal override void Cloned () { awoken = started = false; invokes = new List<Host.Timed> (); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool atEndOfFrame;
	}

	public class WaitForEndOfFrame { }

	public class WaitForSecondsRealtime
	{
		internal float due;
		public WaitForSecondsRealtime (float seconds) { due = Time.realtimeSinceStartup + seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Print (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// Printed exactly like Log, so an error looks like any other line, unlike Unity's console,
		/// which marks it as an error.
		/// </summary>
		public static void LogError (object message) { Host.Print (message == null ? "Null" : message.ToString ()); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the real window or display size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		/// <summary>The host points these at this machine's folders.</summary>
		public static string dataPath = "";
		public static string persistentDataPath = "";

		/// <summary>
		/// Only prints the address; nothing is opened, unlike Unity, which hands it to the system
		/// browser.
		/// </summary>
		public static void OpenURL (string url) { Host.Print ("OpenURL: " + url); }

		/// <summary>Reloads the named scene at the end of the frame, as Unity does.</summary>
		public static void LoadLevel (string name) { Host.pendingScene = name; }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject> ();

		/// <summary>The prefab the scene registered under that path, else a blank placeholder (missing art).</summary>
		public static Object Load (string path)
		{
			GameObject prefab;
			// Unlike Unity's Resources.Load, which gives null for a path with no asset, this never
			// returns null.
			if (!loaded.TryGetValue (path, out prefab) || !prefab) {
				prefab = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
				Host.MakeAsset (prefab);
				loaded [path] = prefab;
			}
			return prefab;
		}

		/// <summary>
		/// Does nothing and returns nothing, while Unity frees unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	public static class Input
	{
		internal static HashSet<string> keysDown = new HashSet<string> ();
		internal static bool mouseDown;

		public static Vector3 mousePosition;
		public static bool GetKeyDown (string name) { return keysDown.Contains (name); }
		/// <summary>
		/// Any button other than 0 always reads false here, while Unity reports the right and
		/// middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		List<ClipEvent> events = new List<ClipEvent> ();

		class ClipEvent { public string boolName, method; public float delay, length; }

		internal bool played;

		/// <summary>Scene data: when bool boolName turns true (null: when the object first starts its default clip), method is sent to this object after delay seconds; a looping clip's length above 0 sends it again every length while the bool stays true.</summary>
		public void AddClipEvent (string boolName, string method, float delay, float length = 0)
		{
			events.Add (new ClipEvent { boolName = boolName, method = method, delay = delay, length = length });
		}

		/// <summary>
		/// An unknown name gives false (0 for the float and int getters) without the warning Unity
		/// logs for a parameter that does not exist.
		/// </summary>
		public bool GetBool (string n) { object v; return parameters.TryGetValue (n, out v) && (bool)v; }
		public float GetFloat (string n) { object v; return parameters.TryGetValue (n, out v) ? (float)v : 0f; }
		public int GetInteger (string n) { object v; return parameters.TryGetValue (n, out v) ? (int)v : 0; }
		public void SetFloat (string n, float value) { parameters [n] = value; }
		public void SetInteger (string n, int value) { parameters [n] = value; }

		public void SetBool (string n, bool value)
		{
			bool was = GetBool (n);
			parameters [n] = value;
			if (value && !was)
				Play (n);
		}

		internal void Play (string boolName)
		{
			played = true;
			Host.messages.RemoveAll (t => t.target == gameObject && t.repeat > 0 && t.boolName == boolName);
			foreach (ClipEvent e in events.Where (e => e.boolName == boolName))
				Host.messages.Add (new Host.Timed { target = gameObject, method = e.method, due = Time.time + e.delay, repeat = e.length, boolName = boolName });
		}

		internal override void Cloned () { parameters = new Dictionary<string, object> (parameters); played = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying;

		public void Play ()
		{
			// Stays true until Stop is called: nothing turns it off when a clip ends, unlike
			// Unity's read-only isPlaying.
			isPlaying = true;
			if (!mute && clip != null)
				Host.Print ("Sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop () { isPlaying = false; }

		public void PlayOneShot (AudioClip c)
		{
			if (!mute && c != null)
				Host.Print ("Sound: " + c.name);
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Only prints the object's name; no particles are emitted, unlike Unity.
		/// </summary>
		public void Play () { Host.Print ("Particles: " + name); }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];

		public static Camera main {
			get { return Host.SceneObjects ().Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c); }
		}

		/// <summary>A ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay (Vector3 p)
		{
			float h = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 d = new Vector3 ((p.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * h, 1);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public class Sprite : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// The format and mipmap arguments are ignored: every texture holds 3 bytes per pixel
			// and has no mipmaps, unlike Unity's Texture2D.
			pixels = new byte[width * height * 3];
		}

		/// <summary>There is no renderer: the frame read is blank (black).</summary>
		public void ReadPixels (Rect source, int destX, int destY) { Array.Clear (pixels, 0, pixels.Length); }

		public void Apply () { }

		/// <summary>A real PNG (8-bit RGB) of the texture's pixels.</summary>
		public byte[] EncodeToPNG ()
		{
			MemoryStream raw = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (raw, CompressionLevel.Optimal, true)) {
				for (int row = height - 1; row >= 0; row--) {
					z.WriteByte (0);
					z.Write (pixels, row * width * 3, width * 3);
				}
			}
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian (header, 0, width);
			BigEndian (header, 4, height);
			header [8] = 8;
			header [9] = 2;
			Chunk (png, "IHDR", header);
			Chunk (png, "IDAT", raw.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void BigEndian (byte[] b, int at, int v)
		{
			b [at] = (byte)(v >> 24);
			b [at + 1] = (byte)(v >> 16);
			b [at + 2] = (byte)(v >> 8);
			b [at + 3] = (byte)v;
		}

		static void Chunk (Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian (b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b [4 + i] = (byte)type [i];
			Array.Copy (data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= b [i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			BigEndian (b, 8 + data.Length, (int)~crc);
			s.Write (b);
		}
	}

	public static class GUI
	{
		/// <summary>Kept in Host.drawn: what was drawn this frame.</summary>
		public static void DrawTexture (Rect position, Texture image) { Host.drawn.Add (new KeyValuePair<Rect, Texture> (position, image)); }

		/// <summary>
		/// scaleMode and alphaBlend are ignored, though Unity uses them when drawing; only the
		/// rectangle and texture are recorded.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture (position, image); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds the scene the host registered under that name, in place of the current one.</summary>
		public static void LoadScene (string sceneName) { Host.Load (sceneName); }
	}
}
