// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which can't be had here:
// only the members that src/ and example/ call, and the frame loop that the engine runs (Engine).
// There is no renderer and no real physics: colliders are spheres, and what is shown is held as state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float radians, Vector3 axis)
		{
			Vector3 v = axis * MathF.Sin(radians / 2);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(radians / 2));
		}

		// Turns about y to the direction's heading, then about x to its pitch (up stays up).
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return AngleAxis(MathF.Atan2(f.x, f.z), new Vector3(0, 1, 0)) * AngleAxis(-MathF.Asin(f.y), new Vector3(1, 0, 0));
		}

		// Normalised interpolation along the shorter arc.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			t = Math.Clamp(t, 0, 1);
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color Lerp(Color from, Color to, float t) => new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 point;
				do
				{
					point = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
				}
				while (point.magnitude > 1);
				return point;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// deltaTime here is a fixed 0.02 s times timeScale, while Unity's follows real frame time.
		/// </summary>
		public static float deltaTime => unscaledDeltaTime * timeScale;
		public static float unscaledDeltaTime => Engine.frameTime;
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		// No renderer: the file is a blank placeholder.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			File.WriteAllBytes(filename, new byte[0]);
			Console.WriteLine("CaptureScreenshot " + filename + " at " + superSize + "x");
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
	}

	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Only a component can be passed here, and it is removed at once; Unity also destroys
		/// GameObjects, and it does so only after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Component component = (Component)obj;
			component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		// The object joins the loaded scene. Every transform is a RectTransform, as a UI object's is.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		/// <summary>
		/// Only the flag changes here, and no OnEnable or OnDisable is sent, as Unity would send.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Awake waits for the next Engine.Frame in this stub, whereas Unity calls it inside
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

		public void SendMessage(string methodName, object value = null)
		{
			if (GetComponents<MonoBehaviour>().Count(behaviour => Engine.Send(behaviour, methodName, value)) == 0)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.animation;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// A child follows its parent's position; nothing here turns with its parent.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// This is a plain field, so setting it keeps localPosition and the world position moves
		/// with the new parent; Unity's parent setter keeps the world position instead.
		/// </summary>
		public Transform parent;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 forward => localRotation * Vector3.forward;

		public void LookAt(Vector3 worldPosition)
		{
			localRotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Translate(float x, float y, float z)
		{
			position += localRotation * new Vector3(x, y, z);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName, object value = null)
		{
			Engine.Send(this, methodName, value);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// A sphere of the given radius.
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Rigidbody rigidbody;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public bool enableCollision;
	}

	public class FixedJoint : Joint
	{
	}

	public class SpringJoint : Joint
	{
		public float spring, minDistance, maxDistance;
	}

	public class Material
	{
		public Color color = Color.white;

		public override string ToString() => color.ToString();
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public string clip;
		public bool isPlaying;

		public void Play(string animation)
		{
			clip = animation;
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}
	}

	// The frame loop that the engine runs: a frame is 0.02 s of real time. Messages are found by name
	// whatever their access; an exception in one is printed and the frame goes on.
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static Func<int, string> buildScene;
		public static List<GameObject> objects = new List<GameObject>();
		internal static int? pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static void Press(KeyCode key)
		{
			Input.next.Add(key);
		}

		public static void Run(float seconds)
		{
			for (int frame = 0; frame < MathF.Round(seconds / frameTime); frame++)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			if (pendingLevel is int level)
			{
				pendingLevel = null;
				objects.Clear();
				routines.Clear();
				touching.Clear();
				awoken.Clear();
				started.Clear();
				Application.loadedLevel = level;
				Application.loadedLevelName = buildScene(level);
			}
			Input.down = Input.next;
			Input.next = new HashSet<KeyCode>();
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				Awake(behaviour);
			}
			Broadcast(null);
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics();
			}
			Broadcast("Update");
			// A routine started during this frame's messages that yields null or a zero wait is
			// stepped again here in the same frame; Unity resumes it on the next frame.
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (routines.Contains(routine) && Time.time >= routine.resumeAt)
				{
					Step(routine);
				}
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();

		static void Awake(MonoBehaviour behaviour)
		{
			// OnEnable is sent once, together with Awake, even to a disabled behaviour; Unity
			// sends OnEnable only while the behaviour is enabled, and again each time it is
			// re-enabled.
			if (awoken.Add(behaviour))
			{
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
		}

		// Start comes before a behaviour's first other message, once it is enabled on an active object.
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Awake(behaviour);
					if (started.Add(behaviour))
					{
						Send(behaviour, "Start");
					}
					if (message != null)
					{
						Send(behaviour, message);
					}
				}
			}
		}

		// Calls the message if the behaviour has it; a coroutine it returns starts and runs to its first yield.
		internal static bool Send(MonoBehaviour behaviour, string message, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator body)
				{
					Routine routine = new Routine { owner = behaviour, body = body };
					routines.Add(routine);
					Step(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Print(e.InnerException);
			}
			return true;
		}

		static void Step(Routine routine)
		{
			try
			{
				if (routine.body.MoveNext())
				{
					routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
					return;
				}
			}
			catch (Exception e)
			{
				Print(e);
			}
			routines.Remove(routine);
		}

		static void Print(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name);
		}

		// Bodies move by their velocity, slowed by drag; then overlapping colliders get their messages.
		static void Physics()
		{
			float step = Time.deltaTime;
			List<GameObject> active = objects.Where(go => go.activeInHierarchy).ToList();
			foreach (Rigidbody body in active.SelectMany(go => go.GetComponents<Rigidbody>()))
			{
				// No gravity acts here, unlike a default Unity Rigidbody.
				body.velocity *= MathF.Max(0, 1 - body.drag * step);
				body.transform.position += body.velocity * step;
			}
			List<Collider> colliders = active.SelectMany(go => go.GetComponents<Collider>()).Where(collider => collider.enabled).ToList();
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
					{
						overlapping.Add((colliders[i], colliders[j]));
					}
				}
			}
			// Unlike Unity, a pair needs no Rigidbody on either side to get messages, and solid
			// pairs get only OnCollisionEnter, never OnCollisionStay or OnCollisionExit.
			foreach ((Collider a, Collider b) in overlapping)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				if (!touching.Contains((a, b)))
				{
					Contact(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				}
				else if (trigger)
				{
					Contact(a, b, "OnTriggerStay");
				}
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (!overlapping.Contains((a, b)) && (a.isTrigger || b.isTrigger))
				{
					Contact(a, b, "OnTriggerExit");
				}
			}
			touching = overlapping;
		}

		// Both sides get the message, disabled behaviours too: a trigger message carries the other
		// collider, a collision the other object, its rigidbody and one contact.
		static void Contact(Collider a, Collider b, string message)
		{
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
			{
				object value = other;
				if (message == "OnCollisionEnter")
				{
					value = new Collision { gameObject = other.gameObject, rigidbody = other.gameObject.rigidbody };
				}
				foreach (MonoBehaviour behaviour in self.gameObject.GetComponents<MonoBehaviour>())
				{
					Send(behaviour, message, value);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
