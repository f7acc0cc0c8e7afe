// Stand-in for the Unity engine's static services: Time, Input, Random, Debug, Resources,
// Application, PlayerPrefs, Screen, GUI, GUILayout, Physics and the coroutine yields.
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static int frameCount;
	}

	public enum TouchPhase { Began }

	public enum KeyCode { A }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host set for this frame; the touch also stands for the mouse.</summary>
	public static class Input {
		public static int touchCount { get { return Host.touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index) { return Host.touch.Value; }
		public static Vector3 mousePosition { get { return touchCount > 0 ? Host.touch.Value.position : Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touchCount > 0; }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>max is exclusive; min when max is not above min.</summary>
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources {
		public static Object Load(string path) { return Host.prefabs.GetValueOrDefault(path); }
	}

	public static class Application {
		/// <summary>The host loads the level once the frame is over.</summary>
		public static void LoadLevel(string name) { Host.level = name; }
	}

	/// <summary>Saved settings, a "key TAB value" line each in PlayerPrefs.txt in the working folder.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() {
			return File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		static void Set(string key, object value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static int GetInt(string key) { return int.Parse(Read()[key], CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key) { return float.Parse(Read()[key], CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void DeleteAll() { File.Delete(FileName); }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class GUI {
		public static bool enabled = true;
		public static Color color;
	}

	/// <summary>Labels are kept as text; the host reads those of the last OnGUI pass.</summary>
	public static class GUILayout {
		public static void BeginVertical() {}
		public static void EndVertical() {}
		public static void Label(string text) { Host.drawing.Add(text); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate {}

	public static class Physics {
		/// <summary>The nearest active collider ahead within distance, on a layer of the mask, whose
		/// box (position plus or minus half its world scale in x and y) holds the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = default(RaycastHit);
			float nearest = float.MaxValue;
			foreach (GameObject o in Host.objects) {
				Collider c = o.GetComponent<Collider>();
				Vector3 p = o.transform.position, s = o.transform.lossyScale;
				float d = p.z - ray.origin.z;
				if (!c || !o.activeInHierarchy || (layerMask & 1 << o.layer) == 0 || d < 0 || d > distance || d >= nearest
						|| Math.Abs(p.x - ray.origin.x) >= s.x / 2 || Math.Abs(p.y - ray.origin.y) >= s.y / 2)
					continue;
				nearest = d;
				hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, p.z), collider = c };
			}
			return hit.collider;
		}
	}
}
