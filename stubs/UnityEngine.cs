// Stand-in for the Unity engine: only the members the scripts in src/ call, and a frame loop
// (Engine) that the host drives in place of the Unity player. Time is simulated, so runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// Empty here; in Unity this keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component {
		// Runs to its first yield at once; Engine.Frame goes on with it.
		public void StartCoroutine(string methodName, object value) {
			var routine = (IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, new[] { value });
			Engine.Step(new Engine.Routine { owner = this, name = methodName, it = routine });
		}

		public void StopCoroutine(string methodName) {
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	public class GameObject : Object {
		static readonly List<GameObject> all = new();
		readonly List<MonoBehaviour> scripts = new();
		public string name;

		public GameObject(string name = null) {
			this.name = name;
			all.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			var script = new T { gameObject = this };
			scripts.Add(script);
			Engine.scripts.Add(script);
			Engine.Send(script, "Awake");
			return script;
		}

		/// <summary>
		/// Searches every GameObject built so far, since none is ever removed from the list;
		/// Unity's Find returns only active objects.
		/// </summary>
		public static GameObject Find(string name) => all.Find(g => g.name == name);

		/// <summary>
		/// A script without the method is skipped silently; Unity by default logs an error when no
		/// script receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var s in scripts)
				Engine.Send(s, methodName, value);
		}
	}

	// The Unity player's frame loop: one Frame() call runs one frame.
	public static class Engine {
		public const int FramesPerSecond = 50;
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static int frames;
		internal static readonly List<MonoBehaviour> scripts = new();
		internal static readonly List<Routine> routines = new();
		internal static List<Touch> touches = new();
		static List<Touch> next = new();

		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator it;
			public float until;
		}

		internal static void Step(Routine r) {
			routines.Remove(r);
			if (!r.it.MoveNext())
				return;
			r.until = Time.realtimeSinceStartup + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		internal static void Send(MonoBehaviour script, string methodName, params object[] args) {
			script.GetType().GetMethod(methodName, Any)?.Invoke(script, args);
		}

		// A touch that begins in the next frame.
		public static void BeginTouch(float x, float y) {
			next.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
		}

		public static void Frame() {
			frames++;
			touches = next;
			next = new();
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && Time.realtimeSinceStartup >= r.until)
					Step(r);
			foreach (var s in scripts.ToArray())
				Send(s, "LateUpdate");
			touches.Clear();
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds * FramesPerSecond); n > 0; n--)
				Frame();
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory for this process; Unity saves PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Time {
		/// <summary>
		/// Counts simulated frames at 50 per second, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)Engine.frames / Engine.FramesPerSecond;
	}

	public static class Input {
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public delegate void AndroidJavaRunnable();

	// Reaches the stand-in class of stubs/Android.cs by its Java name; methods by name and argument count.
	public class AndroidJavaObject : IDisposable {
		protected Type type;
		protected object obj;

		protected AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args) {
			type = Class(className);
			obj = Activator.CreateInstance(type, Unwrap(args));
		}

		protected static Type Class(string className) => typeof(AndroidJavaObject).Assembly.GetType(className, true);

		static object[] Unwrap(object[] args) => args.Select(a => a is AndroidJavaObject o ? o.obj : a).ToArray();

		protected object Invoke(string methodName, object[] args) {
			var a = Unwrap(args);
			return type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == a.Length).Invoke(obj, a);
		}

		protected static T Result<T>(object r) =>
			typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { type = r.GetType(), obj = r } : (T)r;

		public void Call(string methodName, params object[] args) => Invoke(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args));
		/// <summary>
		/// Does nothing here; in Unity it releases the Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { type = Class(className); }
		public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, args));
		public T GetStatic<T>(string fieldName) => Result<T>(type.GetField(fieldName).GetValue(null));
	}
}
