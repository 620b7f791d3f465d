// Stand-in for the Unity engine, written from the calls of the scripts in src/: not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3(float x, float y, float z) {
		public float x = x, y = y, z = z;
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion(float x, float y, float z, float w) {
		public float x = x, y = y, z = z, w = w;
		static Quaternion Axis(float x, float y, float z, float degrees) {
			float h = degrees * MathF.PI / 360, s = MathF.Sin(h);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(h));
		}
		// Unity's order: about z, then x, then y
		public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Rect(float x, float y, float width, float height) {
		public float x = x, y = y, width = width, height = height;
	}

	public class Object {
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject o = original as GameObject;
			GameObject g = new GameObject(o.name + "(Clone)");
			foreach (Component c in o.components) {
				// Copies are shallow, so reference fields of the copied components still point
				// where the original's did; Unity instead remaps references to the original's own
				// objects onto the clone.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = g;
				g.components.Add(copy);
			}
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g as T;
		}
		public static void Destroy(Object obj, float t) {
			// Only a GameObject is accepted here, and a component throws on this cast, while
			// Unity's Destroy also removes single components. The object leaves Engine.scene at
			// the end of the first frame where Time.time has reached dieAt.
			GameObject g = (GameObject)obj;
			g.dieAt = Math.Min(g.dieAt, Time.time + t);
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform { get; }
		internal List<Component> components = new();
		internal float dieAt = float.PositiveInfinity;
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}
		/// <summary>
		/// The Transform is kept outside components, so GetComponent&lt;Transform&gt;() gives null
		/// in this stub, unlike Unity, which returns the object's Transform.
		/// </summary>
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		Transform p;
		Vector3 localPosition;
		Quaternion localRotation = new Quaternion(0, 0, 0, 1);
		public Vector3 position {
			get => p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
		}
		public Quaternion rotation {
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Transform parent {
			get => p;
			set { Vector3 at = position; Quaternion turn = rotation; p = value; position = at; rotation = turn; }
		}
		public void Translate(Vector3 v) => position += rotation * v;
		public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler(new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI));
		}
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Light : Behaviour { }
	public class LensFlare : Behaviour { }
	/// <summary>
	/// Unity's Camera.main is a read-only property that finds the camera tagged MainCamera; here it
	/// is a plain field that Program sets.
	/// </summary>
	public class Camera : Behaviour { public static Camera main; }
	public class TrailRenderer : Component { public float startWidth, endWidth; }
	public class Collider : Component { public float radius = 0.5f; }

	public static class Random {
		static System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static Quaternion rotation => Quaternion.Euler(new Vector3(Range(0, 360), Range(0, 360), Range(0, 360)));
	}

	public static class Time { public static float time, deltaTime; }
	/// <summary>
	/// The width is fixed at 800 pixels here, whatever the window size, unlike Unity.
	/// </summary>
	public static class Screen { public static int width => 800; }
	public static class Input { public static bool GetMouseButton(int button) => Engine.held[button]; }

	public static class GUI {
		public delegate void WindowFunction(int id);
		static float left, top;
		//where the click falls across the control, 0 to 1
		static float? Hit(Rect r) {
			if (Engine.click is not Vector3 c || c.x < left + r.x || c.x > left + r.x + r.width || c.y < top + r.y || c.y > top + r.y + r.height) return null;
			Engine.click = null;
			return (c.x - left - r.x) / r.width;
		}
		public static Rect Window(int id, Rect r, WindowFunction f, string text) {
			left = r.x; top = r.y;
			f(id);
			left = top = 0;
			return r;
		}
		public static void Label(Rect r, string text) => Engine.labels.Add(text);
		public static bool Button(Rect r, string text) => Hit(r) != null;
		public static bool Toggle(Rect r, bool value, string text) => Hit(r) != null != value;
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue) => leftValue + Hit(r) * (rightValue - leftValue) ?? value;
	}

	// The engine's loop, scene and input, that example/ and the tests drive
	public static class Engine {
		public static List<GameObject> scene = new();
		public static bool[] held = new bool[3];
		public static Vector3? click;	//a left click's screen point, from the top left
		public static string pick;		//the name of the object clicked in the scene
		public static List<string> labels = new();
		static HashSet<MonoBehaviour> started = new();
		static HashSet<(Collider, Collider)> touching = new();

		public static void Reset() {
			scene.Clear(); labels.Clear(); started.Clear(); touching.Clear();
			held = new bool[3]; click = null; pick = null; Time.time = 0;
		}

		public static void Frame(float step) {
			Time.time += step;
			Time.deltaTime = step;
			foreach (MonoBehaviour b in Behaviours()) if (started.Add(b)) Send(b, "Start");
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live.Where(b => b.gameObject.name == pick)) Send(b, "OnMouseDown");
			pick = null;
			live.ForEach(b => Send(b, "Update"));
			live.ForEach(b => Send(b, "LateUpdate"));
			List<Collider> colliders = scene.SelectMany(g => g.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new(from a in colliders from o in colliders
				where a != o && (a.transform.position - o.transform.position).magnitude < a.radius + o.radius select (a, o));
			foreach ((Collider a, Collider o) in now.Except(touching)) foreach (MonoBehaviour b in live.Where(b => b.gameObject == a.gameObject)) Send(b, "OnTriggerEnter", o);
			touching = now;
			labels.Clear();
			live.ForEach(b => Send(b, "OnGUI"));
			click = null;
			scene.RemoveAll(Due);
		}

		static bool Due(GameObject g) => g.dieAt <= Time.time || g.transform.parent != null && Due(g.transform.parent.gameObject);
		static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		static void Send(MonoBehaviour b, string message, params object[] args) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}
}
