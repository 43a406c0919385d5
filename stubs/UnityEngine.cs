// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts call.
// Whoever plays the engine's part (example/) lays the scenes in Object.scene and calls Awake, Start and Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	
	public class Object {
		public string name;
		
		// every GameObject of the loaded scenes
		public static readonly List<GameObject> scene = new List<GameObject>();
		
		public static Object FindObjectOfType(Type type) {
			return scene.Where(go => go.activeSelf).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
		}
		
		public static void DontDestroyOnLoad(GameObject target) {
			target.kept = true;
		}
	}
	
	public class GameObject : Object {
		public bool activeSelf = true;
		public bool kept;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		
		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}
		
		/// <summary>
		/// Only sets the flag; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}
		
		public Component AddComponent(Type type) {
			// Unlike Unity, which runs Awake and OnEnable as a component is added, this stub only
			// creates the component and links it to its object.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}
		
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		
		public Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}
		
		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		
		public Transform transform {
			get { return gameObject.transform; }
		}
		
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}
	
	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the routine to its end at once, ignoring what it yields; Unity resumes it frame by
		/// frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
			}
		}
	}
	
	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
		public readonly List<Transform> children = new List<Transform>();
		
		public Transform FindChild(string name) {
			return children.Find(t => t.name == name);
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	
	public struct Bounds {
		public Vector3 size;
	}
	
	public class Sprite : Object {
		public Bounds bounds;
	}
	
	public class SpriteRenderer : Component {
		public Sprite sprite;
	}
	
	public class Camera : Component {
		public float orthographicSize = 5;
	}
	
	public static class Screen {
		/// <summary>
		/// These sizes are fixed, where Unity reports the real screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}
	
	public class TextAsset : Object {
		public string text;
	}
	
	public static class Resources {
		// a file of the game's Resources folder, copied beside the build
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}
	
	// The saved game: one "key=value" line a key, in PlayerPrefs.txt beside the running program.
	public static class PlayerPrefs {
		public static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		
		static PlayerPrefs() {
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					int eq = line.IndexOf('=');
					if (eq > 0) {
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				}
			}
		}
		
		public static int GetInt(string key, int defaultValue) {
			return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue;
		}
		
		public static string GetString(string key) {
			return values.ContainsKey(key) ? values[key] : "";
		}
		
		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}
		
		public static void SetString(string key, string value) {
			values[key] = value;
			// The whole file is rewritten on each set, where Unity keeps changes in memory until
			// it saves them.
			File.WriteAllLines(file, values.Keys.Select(k => k + "=" + values[k]));
		}
		
		public static void DeleteAll() {
			values.Clear();
			File.Delete(file);
		}
	}
	
	public class AsyncOperation {
	}
	
	public static class Application {
		// what the game asked of the engine, in order: "OpenURL <url>", "Quit", "LoadLevel <name>", "LoadLevelAsync <name>"
		public static readonly List<string> asked = new List<string>();
		
		static void Ask(string what) {
			Console.WriteLine(what);
			asked.Add(what);
		}
		
		public static void OpenURL(string url) {
			Ask("OpenURL " + url);
		}
		
		public static void Quit() {
			Ask("Quit");
		}
		
		/// <summary>
		/// The request is only recorded, unlike Unity, which changes the scene.
		/// </summary>
		public static void LoadLevel(string name) {
			Ask("LoadLevel " + name);
		}
		
		public static AsyncOperation LoadLevelAsync(string name) {
			Ask("LoadLevelAsync " + name);
			return new AsyncOperation();
		}
	}
	
	public enum KeyCode { Escape }
	
	public static class Input {
		// the keys held this frame, set by whoever plays the engine's part
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		
		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}
	}
	
	public static class Mathf {
		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}
	
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
		
		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
	
	public static class Random {
		public static int Range(int min, int max) {
			return System.Random.Shared.Next(min, max);
		}
	}
}
