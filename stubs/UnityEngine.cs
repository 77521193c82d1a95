// Stand-in for the Unity engine: game objects, components and the transform hierarchy, the frame
// (Awake, Start, FixedUpdate and physics, Update, coroutines, LateUpdate; OnDestroy on a load),
// messages by name, a small physics of spheres, audio that writes what it plays, PlayerPrefs for
// the run and scenes built by the host.
// No renderer and no editor.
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
	}

	public class GameObject : Object
	{
		public Transform transform;
		public int layer;
		bool _active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) { _active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}

		/// <summary>Calls the method of that name, private ones too, on each script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				// A missing method is skipped silently here, while Unity by default logs an error
				// when no script receives the message.
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Player.Resume(new Player.Routine { owner = this, body = routine }); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => _parent;
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}

		public Transform root => _parent == null ? this : _parent.root;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.rotation * localPosition + _parent.position;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		float _playingUntil;

		public bool isPlaying => Time.realtimeSinceStartup < _playingUntil;

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound: " + clip.name);
			_playingUntil = Math.Max(_playingUntil, Time.realtimeSinceStartup + clip.length);
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();

		public IEnumerator GetEnumerator() => states.GetEnumerator();
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Advances only when Frame runs, by the unscaled step, unlike Unity, where it follows the
		/// wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Gizmos
	{
		/// <summary>Draws nothing: there is no editor view.</summary>
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> _values = new Dictionary<string, int>();

		public static int GetInt(string key) => _values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static bool HasKey(string key) => _values.ContainsKey(key);
		/// <summary>
		/// Does nothing here, so values live only for this run, unlike Unity, which writes them to
		/// disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { _values.Clear(); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
		public static void LoadLevel(int index) { Player.Load(index); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	/// <summary>
	/// The host's side of the engine: the scenes it registers, and the frames it runs.
	/// </summary>
	public static class Player
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> _routines = new List<Routine>();
		static Dictionary<int, Action> _scenes = new Dictionary<int, Action>();

		public static void Register(int index, Action build) { _scenes[index] = build; }

		internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>Ends the scene's objects, builds the scene anew and wakes it, as a scene load does.</summary>
		internal static void Load(int index)
		{
			foreach (MonoBehaviour script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken).ToList())
			{
				Call(script, "OnDestroy");
			}
			objects.Clear();
			_routines.Clear();
			_scenes[index]();
			Wake();
		}

		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Wake();
			// FixedUpdate runs once a frame with the frame's own step, unlike Unity, which runs it
			// on a fixed step of its own, zero or more times a frame.
			Send("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Send("Update");
			foreach (Routine routine in _routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					_routines.Remove(routine);
				}
				else if (routine.frame < Time.frameCount && Time.time + 1e-4f >= routine.until)
				{
					_routines.Remove(routine);
					Resume(routine);
				}
			}
			Send("LateUpdate");
		}

		/// <summary>Runs that many seconds at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
			{
				Frame(1f / 60f);
			}
		}

		internal static void Resume(Routine routine)
		{
			if (routine.body.MoveNext())
			{
				routine.frame = Time.frameCount;
				// Anything but WaitForSeconds, WaitForEndOfFrame included, resumes after the next
				// frame's Update. Unity resumes WaitForEndOfFrame at the end of the same frame.
				routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
				_routines.Add(routine);
			}
		}

		/// <summary>
		/// No OnEnable or OnDisable is ever sent here, unlike Unity, which sends them as scripts
		/// wake and as a scene unloads.
		/// </summary>
		static void Wake()
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.awoken && s.gameObject.activeInHierarchy))
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.started && s.enabled))
			{
				script.started = true;
				Call(script, "Start");
			}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>())
			{
				if (script.enabled && script.gameObject.activeInHierarchy)
				{
					Call(script, message);
				}
			}
		}

		static void Call(MonoBehaviour script, string message)
		{
			script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
		}
	}
}
