// Stand-in for the Unity engine, which is not on this machine: only the members that src/ calls,
// plus Engine, which plays Unity's player loop (frames, scenes, input) for the example. It draws
// and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		/// <summary>
		/// Unity's == on Vector3 treats nearly equal vectors as equal; this stub compares each
		/// component exactly.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v == this;
		public override int GetHashCode () => (x, y, z).GetHashCode ();
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		// Turns v by this rotation: v + 2w(u×v) + 2u×(u×v), u = (x, y, z).
		internal Vector3 Girar (Vector3 v) {
			var u = new Vector3 (x, y, z);
			var c = Cruz (u, v);
			return v + c * (2 * w) + Cruz (u, c) * 2;
		}
		static Vector3 Cruz (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct LayerMask { public int value; }
	public enum KeyCode { A, D, W, Space }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		/// <summary>
		/// In Unity a destroyed object also converts to false; here only null does, so a destroyed
		/// GameObject still tests true.
		/// </summary>
		public static implicit operator bool (Object o) => o is not null;

		// Copies the whole hierarchy; fields that point into the original point at the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var m = new Dictionary<object, object> ();
			Mapear (((GameObject)original).transform, m);
			foreach (var o in m.Values) Remapear (o, m);
			var g = (GameObject)m[original];
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		static void Mapear (Transform t, Dictionary<object, object> m) {
			var g = t.gameObject;
			Engine.Objects.Add ((GameObject)(m[g] = g.MemberwiseClone ()));
			foreach (var c in g.comps) m[c] = c.MemberwiseClone ();
			foreach (var h in t.hijos) Mapear (h, m);
		}
		static void Remapear (object o, Dictionary<object, object> m) {
			object Nuevo (object v) => v != null && m.TryGetValue (v, out var y) ? y : v;
			for (var t = o.GetType (); t != null; t = t.BaseType)
				foreach (var f in t.GetFields (Engine.Todo | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue (o);
					if (v is Array a) {
						var b = (Array)a.Clone ();
						for (int i = 0; i < b.Length; i++) b.SetValue (Nuevo (b.GetValue (i)), i);
						f.SetValue (o, b);
					} else if (v is IList l) {
						var n = (IList)Activator.CreateInstance (v.GetType ());
						foreach (var e in l) n.Add (Nuevo (e));
						f.SetValue (o, n);
					} else f.SetValue (o, Nuevo (v));
				}
		}

		// Takes the object and its children out of the scene.
		public static void Destroy (Object o) {
			// Unity defers destruction to the end of the frame and can destroy a single component;
			// this stub casts to GameObject and removes it from Engine.Objects at once.
			var g = (GameObject)o;
			Engine.Objects.Remove (g);
			foreach (var h in g.transform.hijos) Destroy (h.gameObject);
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component> ();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		public GameObject gameObject => this;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}
		public void SetActive (bool v) { activeSelf = v; }
		internal bool Activo => activeSelf && (!transform.parent || transform.parent.gameObject.Activo);
		public T GetComponent<T> () where T : Component => (T)comps.Find (c => c is T);
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			comps.Add (c);
			return c;
		}
		/// <summary>
		/// The options argument is ignored, whereas Unity reports an error under RequireReceiver
		/// when no script has the method; here every component is searched, not only scripts.
		/// </summary>
		public void SendMessage (string method, object value, SendMessageOptions options) {
			foreach (var c in comps) {
				var m = c.GetType ().GetMethod (method, Engine.Todo);
				m?.Invoke (c, Engine.Todo, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
			}
		}
		public static GameObject Find (string name) => Engine.Objects.Find (g => g.name == name && g.Activo);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {
		public void Invoke (string method, float time) => Engine.invokes.Add ((this, method, Engine.time + time));
	}

	public class Transform : Component {
		Vector3 local;
		Transform padre;
		internal List<Transform> hijos = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Unlike Unity, world position is only the parent's position plus an offset, so parent
		/// rotation and scale have no effect.
		/// </summary>
		public Vector3 position {
			get => padre ? padre.position + local : local;
			set => local = padre ? value - padre.position : value;
		}
		public Transform parent {
			get => padre;
			set {
				var p = position;
				padre?.hijos.Remove (this);
				padre = value;
				padre?.hijos.Add (this);
				position = p;
			}
		}
		public void Translate (Vector3 v) { position += rotation.Girar (v); }
		public Transform FindChild (string name) => hijos.Find (h => h.gameObject.name == name);
	}

	public class Animator : Behaviour {
		public Dictionary<string, bool> valores;
		public void SetBool (string name, bool value) { (valores ??= new Dictionary<string, bool> ())[name] = value; }
	}
	public class Camera : Behaviour { }
	public class Rigidbody2D : Component { public Vector3 velocity; }
	public class BoxCollider2D : Behaviour { public Vector3 size = new Vector3 (1, 1); }
	public class Collision2D { public GameObject gameObject; }

	public static class Physics2D {
		public static BoxCollider2D OverlapCircle (Vector3 point, float radius, LayerMask mask) =>
			Engine.Colliders ().FirstOrDefault (c => (mask.value & 1 << c.gameObject.layer) != 0 && Distancia (c, point) <= radius);
		static float Distancia (BoxCollider2D c, Vector3 p) {
			var o = c.transform.position;
			float dx = Math.Max (Math.Abs (p.x - o.x) - c.size.x / 2, 0), dy = Math.Max (Math.Abs (p.y - o.y) - c.size.y / 2, 0);
			return MathF.Sqrt (dx * dx + dy * dy);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Unity's deltaTime comes from real frame time; here it is fixed at 1/60 s times
		/// timeScale, so timeScale 0 freezes time and invokes.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}
	public static class Input {
		public static bool GetKey (KeyCode k) => Engine.keys.Contains (k);
		public static bool GetKeyDown (KeyCode k) => GetKey (k) && !Engine.before.Contains (k);
	}
	public static class Debug {
		public static void Log (object o) { Console.Error.WriteLine (o); }
	}
	public static class Application {
		/// <summary>
		/// Unity closes the player here; this stub only sets Engine.Quit, which the example and
		/// tests check.
		/// </summary>
		public static void Quit () { Engine.Quit = true; }
	}

	// Unity's player loop: scenes built by Builder, one Frame per 1/60 s of scaled time, physics every 0.02 s.
	public static class Engine {
		internal const BindingFlags Todo = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> Objects = new List<GameObject> ();
		public static Action<string> Builder;
		public static string Scene;
		public static bool Quit;
		internal static string pending;
		internal static double time, fijo;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> (), before = new HashSet<KeyCode> ();
		internal static List<(MonoBehaviour s, string m, double t)> invokes = new ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new ();

		public static void Load (string scene) {
			Objects.Clear ();
			invokes.Clear ();
			started.Clear ();
			contacts.Clear ();
			pending = null;
			Scene = scene;
			Builder (scene);
		}

		public static void Frame (params KeyCode[] held) {
			keys = new HashSet<KeyCode> (held);
			foreach (var s in Scripts ()) if (started.Add (s)) Call (s, "Start");
			for (; fijo + 0.02 <= time + Time.deltaTime + 1e-6; fijo += 0.02) {
				All ("FixedUpdate");
				Physics ();
			}
			All ("Update");
			time += Time.deltaTime;
			foreach (var i in invokes.Where (i => i.t <= time).OrderBy (i => i.t).ToList ()) {
				invokes.Remove (i);
				if (Objects.Contains (i.s.gameObject)) Call (i.s, i.m);
			}
			if (pending != null) Load (pending);
			before = keys;
		}

		public static List<GameObject> Live () => Objects.Where (g => g.Activo).ToList ();
		static List<MonoBehaviour> Scripts () => Live ().SelectMany (g => g.comps).OfType<MonoBehaviour> ().Where (s => s.enabled).ToList ();
		static void All (string m) {
			foreach (var s in Scripts ())
				if (started.Contains (s) && s.enabled && s.gameObject.Activo && Objects.Contains (s.gameObject)) Call (s, m);
		}
		static void Call (object o, string m, params object[] a) => o.GetType ().GetMethod (m, Todo)?.Invoke (o, Todo, null, a, null);

		internal static List<BoxCollider2D> Colliders () => Live ().SelectMany (g => g.comps).OfType<BoxCollider2D> ().Where (c => c.enabled).ToList ();
		static GameObject Body (GameObject g) {
			for (var t = g.transform; t; t = t.parent) if (t.GetComponent<Rigidbody2D> ()) return t.gameObject;
			return g;
		}
		static bool IsBody (BoxCollider2D c) => Body (c.gameObject).GetComponent<Rigidbody2D> ();

		// Bodies fall and land on colliders without a body; touching pairs get the collision messages.
		static void Physics () {
			float dt = 0.02f;
			var cols = Colliders ();
			foreach (var rb in Live ().SelectMany (g => g.comps).OfType<Rigidbody2D> ()) {
				rb.velocity.y -= 9.81f * dt;
				rb.transform.position += rb.velocity * dt;
				float up = 0;
				foreach (var c in cols.Where (c => Body (c.gameObject) == rb.gameObject))
					foreach (var s in cols.Where (s => !IsBody (s))) {
						Vector3 a = c.transform.position, b = s.transform.position;
						float bottom = a.y - c.size.y / 2, top = b.y + s.size.y / 2;
						if (bottom < top && bottom - rb.velocity.y * dt >= top - 0.01f && Math.Abs (a.x - b.x) < (c.size.x + s.size.x) / 2)
							up = Math.Max (up, top - bottom);
					}
				if (up > 0) {
					rb.transform.position += new Vector3 (0, up);
					rb.velocity.y = 0;
				}
			}
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					BoxCollider2D a = cols[i], b = cols[j];
					if (Body (a.gameObject) != Body (b.gameObject) && (IsBody (a) || IsBody (b)) && Touch (a, b)) now.Add ((a, b));
				}
			foreach (var (a, b) in now) {
				var m = contacts.Contains ((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				GameObject ga = Body (a.gameObject), gb = Body (b.gameObject);
				Send (ga, m, gb);
				Send (gb, m, ga);
			}
			contacts = now;
		}
		static bool Touch (BoxCollider2D a, BoxCollider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs (p.x - q.x) <= (a.size.x + b.size.x) / 2 + 0.01f && Math.Abs (p.y - q.y) <= (a.size.y + b.size.y) / 2 + 0.01f;
		}
		static void Send (GameObject g, string m, GameObject other) {
			if (!Objects.Contains (g)) return;
			foreach (var s in g.comps.OfType<MonoBehaviour> ().ToList ()) Call (s, m, new Collision2D { gameObject = other });
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string name) { Engine.pending = name; }
	}
}
