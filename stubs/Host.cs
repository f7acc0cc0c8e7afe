// Stand-in for the Unity player's side of the engine, not Unity's API: the world of objects, the
// frame loop (Start, Update, coroutines, OnGUI), the frame's touch and keys, prefabs for Resources
// and the level load. The start in example/ and the tests drive it.
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new();
		internal static List<string> drawing = new List<string>();
		internal static Touch? touch;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string level;
		static float time;

		/// <summary>Every object of the scene, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o); } }

		/// <summary>The GUILayout labels of the last OnGUI pass.</summary>
		public static List<string> Labels = new List<string>();

		/// <summary>Called with the level's name once a frame that asked for it is over.</summary>
		public static Action<string> LoadLevel;

		public static void Touch(Vector2 position) { touch = new Touch { position = position, phase = TouchPhase.Began }; }

		public static void Key(KeyCode key) { keys.Add(key); }

		/// <summary>Takes the object out of the scene, as a prefab; registered for Resources under path.</summary>
		public static GameObject Prefab(GameObject prefab, string path = null) {
			objects.Remove(prefab);
			if (path != null) prefabs[path] = prefab;
			return prefab;
		}

		public static void Broadcast(string methodName, object value) {
			foreach (GameObject o in objects.ToArray()) if (o) o.SendMessage(methodName, value);
		}

		public static void Clear() {
			foreach (GameObject o in objects) o.gone = true;
			objects.Clear();
			prefabs.Clear();
			routines.Clear();
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			time += deltaTime;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour m in live.Where(m => !m.started)) {
				m.started = true;
				Call(m, "Start");
			}
			foreach (MonoBehaviour m in live) Call(m, "Update");
			var waiting = routines;
			routines = new();
			foreach (var r in waiting) {
				if (!r.owner) continue;
				if (r.frame == Time.frameCount || r.at > time) routines.Add(r);
				else Run(r.owner, () => Resume(r.owner, r.routine));
			}
			drawing = new List<string>();
			foreach (MonoBehaviour m in live) Call(m, "OnGUI");
			Labels = drawing;
			objects.RemoveAll(o => !o);
			touch = null;
			keys.Clear();
			if (level != null) {
				string name = level;
				level = null;
				LoadLevel(name);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds), Time.frameCount));
		}

		static void Call(MonoBehaviour m, string methodName) {
			MethodInfo method = m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null && m) Run(m, () => method.Invoke(m, null));
		}

		/// <summary>Like the player, logs a script's exception and goes on with the frame.</summary>
		static void Run(MonoBehaviour m, Action action) {
			try { action(); }
			catch (Exception e) { Console.Error.WriteLine(m.GetType().Name + ": " + (e.InnerException ?? e)); }
		}
	}
}
