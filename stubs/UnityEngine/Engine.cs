// Stand-in for the Unity engine, which can't be had here: scenes, objects, script messages,
// coroutines, Invoke timers, input, saved prefs and the frame loop. Only the members that the
// scripts in src/ call, plus the few that the host in example/ needs to drive frames and read
// what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		// Every component of type T in the loaded scene.
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Application.objects.SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A new object belongs to the loaded scene and ends with it.
		public GameObject(string name) {
			this.name = name;
			Application.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		// Engine components only, by class name.
		public Component AddComponent(string className) {
			return AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + className, true));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		// A script gets Awake as it is added.
		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component {
		public Vector2 localScale = new Vector2(1, 1);
	}

	public class Camera : Component {
		public float orthographicSize;

		public static Camera main {
			get { return FindObjectOfType<Camera>(); }
		}
	}

	public class Coroutine {
		IEnumerator routine;
		Coroutine waitingFor;
		internal bool done;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		// Runs the routine to its next yield, unless it waits for a coroutine that has not ended.
		internal void Step() {
			if (done || (waitingFor != null && !waitingFor.done))
				return;
			done = !routine.MoveNext();
			waitingFor = done ? null : routine.Current as Coroutine;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<Coroutine> coroutines = new List<Coroutine>();
		List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void Invoke(string methodName, float time) {
			invokes.Add(new KeyValuePair<string, double>(methodName, Time.time + time));
		}

		public void CancelInvoke() {
			invokes.Clear();
		}

		// Calls the script's method of that name, private or public, if it has one.
		internal void Call(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void RunDueInvokes() {
			foreach (KeyValuePair<string, double> call in invokes.Where(c => c.Value <= Time.time).ToArray())
				if (invokes.Remove(call))
					Call(call.Key);
		}

		internal void StepCoroutines() {
			foreach (Coroutine coroutine in coroutines.ToArray())
				coroutine.Step();
			coroutines.RemoveAll(c => c.done);
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool isQuitting;
		// What builds each scene, by name; the host registers them.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		static string levelToLoad;

		// The level replaces the loaded one at the end of the frame.
		public static void LoadLevel(string name) {
			levelToLoad = name;
		}

		public static void Quit() {
			isQuitting = true;
		}

		// One frame: Start before a script's first Update, then Update, due Invoke calls, coroutine
		// steps and OnGUI; the tap and key are spent, and a level asked for is loaded. Returns
		// whether one was.
		public static bool Frame() {
			Time.time += Time.deltaTime;
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call("Update");
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.RunDueInvokes();
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.StepCoroutines();
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Call("OnGUI");
			Input.tap = null;
			Input.keyDown = null;
			if (levelToLoad == null)
				return false;
			objects.Clear();
			loadedLevelName = levelToLoad;
			levelToLoad = null;
			levels[loadedLevelName]();
			return true;
		}
	}

	public static class Time {
		public static float deltaTime = 1f / 60;
		internal static double time;
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		// Set by the host for the next frame: a tap at a GUI point (origin top-left, y down) and a
		// key pressed.
		public static Vector2? tap;
		public static KeyCode? keyDown;

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}

		public static bool GetKeyDown(string name) {
			return keyDown != null && string.Equals(keyDown.ToString(), name, StringComparison.OrdinalIgnoreCase);
		}
	}

	// Kept in a file in the working folder, one key and value a line.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Load() {
			if (!File.Exists(path))
				return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static string GetString(string key) {
			string value;
			return Load().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll() {
			File.Delete(path);
		}
	}
}
