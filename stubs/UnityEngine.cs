// Stand-in for the Unity engine: only the members that the scripts and the example call.
// PlayerLoop runs the scripts' messages frame by frame, as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) =>
			PlayerLoop.timers.Add((PlayerLoop.time + time, this, () => PlayerLoop.Send(this, methodName)));

		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(this, routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			// Every object here gets a RectTransform; Unity's GameObject constructor adds a plain
			// Transform.
			transform = AddComponent<RectTransform>();
			PlayerLoop.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (var c in components.Where(c => c.awake).ToList())
				PlayerLoop.Send(c, value ? "OnEnable" : "OnDisable");
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			// Unity calls Awake and OnEnable at once when a script is added to an active object;
			// this stub leaves both to the next frame.
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	}

	public class Transform : Component
	{
		public Vector3 localScale = Vector3.one, localPosition;
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition { get => localPosition; set => localPosition = value; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		/// <summary>
		/// Values live only in this process's memory; Unity's PlayerPrefs are saved on disk.
		/// </summary>
		public static void SetString(string key, string value) => strings[key] = value;

		public static string GetString(string key) => strings.TryGetValue(key, out var value) ? value : "";
	}

	// stands for the sound device: it says what it plays
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine(name + " plays " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine(name + " stops " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine(name + " plays " + oneShot.name + " once");
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class CanvasGroup : Behaviour
	{
		float value = 1;
		public float alpha { get => value; set => this.value = Math.Clamp(value, 0, 1); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class SerializeField : Attribute { }

	// Unity's part: frames of 1/30 s, each with Awake and OnEnable, Start, Update, then the Invokes and coroutines that are due.
	public static class PlayerLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(float due, Object owner, Action action)> timers = new List<(float, Object, Action)>();
		internal static float time;
		internal static bool loading;
		// the scene last asked for, and who builds the scene that is loaded
		public static string loadedScene;
		public static Action<string> sceneLoaded;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
				Frame();
		}

		static void Frame()
		{
			// Every frame lasts a fixed 1/30 s times timeScale, where Unity's deltaTime follows
			// the real frame time.
			Time.deltaTime = Time.timeScale / 30;
			time += Time.deltaTime;
			var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
			foreach (var c in live.Where(c => !c.awake))
			{
				c.awake = true;
				Send(c, "Awake");
				Send(c, "OnEnable");
			}
			foreach (var c in live.Where(c => !c.started))
			{
				c.started = true;
				Send(c, "Start");
			}
			foreach (var c in live)
				if (c.gameObject.activeSelf && c is Behaviour { enabled: true } && c)
					Send(c, "Update");
			var due = timers.FindAll(t => t.due <= time);
			timers.RemoveAll(t => t.due <= time);
			foreach (var t in due)
				if (t.owner)
					t.action();
			if (!loading)
				return;
			loading = false;
			objects.Where(o => !o.kept).ToList().ForEach(Destroy);
			sceneLoaded?.Invoke(loadedScene);
		}

		internal static void Destroy(GameObject o)
		{
			// Unity sends OnDisable and OnDestroy to destroyed scripts; this stub sends neither.
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
		}

		// a Unity message: the script's method of that name, public or private, or null where it has none
		internal static MethodInfo Message(Component c, string message) =>
			c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		internal static void Send(Component c, string message) => Message(c, message)?.Invoke(c, null);

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, () => Step(owner, routine)));
		}

		public static void Reset()
		{
			objects.ToList().ForEach(Destroy);
			timers.Clear();
			time = 0;
			Time.timeScale = 1;
			loading = false;
			loadedScene = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Debug.Log("LoadScene " + sceneName);
			PlayerLoop.loadedScene = sceneName;
			PlayerLoop.loading = true;
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent { }
}
