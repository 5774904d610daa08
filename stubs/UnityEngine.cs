// Stand-in for the Unity engine: only the UnityEngine members that the game's scripts use, and the
// engine's part that the example and the tests drive (frames, messages, GUI input and output, scene
// loads). No physics, rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only null reads as false here; in Unity a destroyed object also reads as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		// A leading "/" finds a root object only; like the engine, inactive objects are not found.
		public static GameObject Find(string name) =>
			all.Find(g => g.active && (g.name == name || "/" + g.name == name && g.transform.parent == null));

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (GameObject child in all.Where(g => g.transform.parent == transform).ToList())
				child.SetActiveRecursively(state);
		}

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		/// <summary>
		/// A method that no script has is skipped silently here, whereas Unity by default logs an
		/// error that the message has no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				m.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
		public static void print(object message) => Debug.Log(message);

		// Calls a script's method by name, public or private, as the engine does for its messages.
		internal void Call(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;
		/// <summary>
		/// Setting parent here moves nothing, and children don't follow their parent. In Unity,
		/// position is in world space and children move with their parent.
		/// </summary>
		public Transform parent;
	}

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;

		// Turns the vector by the object's rotation (z, then x, then y, as the engine does) and adds it.
		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			Vector3 e = transform.localEulerAngles;
			Turn(ref force.x, ref force.y, e.z);
			Turn(ref force.y, ref force.z, e.x);
			Turn(ref force.z, ref force.x, e.y);
			velocity += force;
		}

		static void Turn(ref float a, ref float b, float degrees)
		{
			double r = degrees * Math.PI / 180;
			(a, b) = ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
		}
	}

	public class Collider : Component { }
	public class Collision { public ContactPoint[] contacts; }
	public class ContactPoint { public Collider otherCollider; }
	public class TextMesh : Component { public string text; }

	// A flat terrain at its object's height.
	public class Terrain : Component
	{
		public static Terrain activeTerrain;
		public Terrain() { activeTerrain = this; }
		public float SampleHeight(Vector3 worldPosition) => transform.position.y;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	/// <summary>
	/// A fixed size here; Unity reports the real screen or window size.
	/// </summary>
	public static class Screen { public static int width = 960, height = 640; }
	public static class Time { public static float time, deltaTime = Engine.step, timeScale = 1; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; public Vector2 deltaPosition; }

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public static class Application { public static void LoadLevel(string name) => Engine.pendingScene = name; }
	/// <summary>
	/// Does nothing here; Unity unloads assets that nothing references and returns an
	/// AsyncOperation.
	/// </summary>
	public static class Resources { public static void UnloadUnusedAssets() { } }

	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class GUISkin : Object { }
	/// <summary>
	/// The style name is ignored and a plain style is returned; Unity looks the name up in the
	/// current skin.
	/// </summary>
	public class GUIStyle { public static implicit operator GUIStyle(string styleName) => new GUIStyle(); }

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public delegate void WindowFunction(int id);
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;

		/// <summary>
		/// The title text is dropped here, unlike Unity, which draws it on the window.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			BeginScrollView(clientRect, Vector2.zero, clientRect);
			func(id);
			EndScrollView();
			return clientRect;
		}

		/// <summary>
		/// Nothing is clipped, no scroll bar is drawn, and the scroll position comes back
		/// unchanged. Unity clips to position and returns the position the player scrolled to.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() => offset = offsets.Pop();

		public static void Label(Rect position, string text) => Draw("label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);
		public static bool Button(Rect position, string text) => Draw("button", position, text);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Draw("button", position, image?.name);
		public static bool Button(Rect position, GUIContent content) => Draw("button", position, content.text);

		// Keeps what is drawn on screen; a button is pressed when this frame's click falls inside it.
		static bool Draw(string kind, Rect r, string text)
		{
			r.x += offset.x;
			r.y += offset.y;
			Engine.drawn.Add((kind, text, r));
			Vector2? c = Engine.click;
			if (kind != "button" || c == null || c.Value.x < r.x || c.Value.y < r.y || c.Value.x >= r.x + r.width || c.Value.y >= r.y + r.height)
				return false;
			Engine.click = null;
			return true;
		}
	}

	// The engine's part: frames, invokes, clicks and what is drawn, and handing scene loads on.
	public static class Engine
	{
		public const float step = 0.02f;
		public static Vector2? click;
		public static List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();
		public static Action<string> loadScene;
		internal static string pendingScene;
		internal static List<(float due, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();

		// Unloads the scene: each script's OnDestroy, then its objects are gone.
		public static void Clear()
		{
			foreach (MonoBehaviour m in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				m.Call("OnDestroy");
			GameObject.all.Clear();
			invokes.Clear();
		}

		static IEnumerable<MonoBehaviour> Live() =>
			GameObject.all.ToList().Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(m => m.gameObject.active && m.enabled);

		public static void Frame(int count = 1)
		{
			for (int n = 0; n < count; n++)
			{
				Time.deltaTime = step * Time.timeScale;
				foreach (MonoBehaviour m in Live().Where(m => !m.started))
				{
					m.started = true;
					m.Call("Start");
				}
				foreach (MonoBehaviour m in Live())
					m.Call("Update");
				drawn.Clear();
				foreach (MonoBehaviour m in Live())
					m.Call("OnGUI");
				click = null;
				Input.touches = new Touch[0];
				Time.time += step * Time.timeScale;
				foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
				{
					invokes.Remove(i);
					i.script.Call(i.method);
				}
				if (pendingScene != null)
				{
					string scene = pendingScene;
					pendingScene = null;
					Clear();
					loadScene(scene);
				}
			}
		}
	}
}
