// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool gone;
		public virtual string name { get; set; }
		internal virtual bool Alive { get { return !gone; } }
		public static implicit operator bool(Object o) { return o != null && o.Alive; }
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject, or a component's GameObject, with its components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
			copy.components.Clear();
			// Only the source's own components are copied, not its child objects, unlike Unity,
			// whose Instantiate clones the whole hierarchy.
			foreach (Component c in source.components) {
				Component k = c.Copy();
				k.gameObject = copy;
				if (k is MonoBehaviour m) m.started = false;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.parent = null;
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object o) {
			// The object tests false at once, within the same frame, unlike Unity, which delays
			// the actual destruction until after the current Update loop.
			o.gone = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			else foreach (Transform child in ((GameObject)o).transform) Destroy(child.gameObject);
		}

		public static void DestroyObject(Object o) { Destroy(o); }

		public static Object FindObjectOfType(Type type) {
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool active = true;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		internal bool activeInHierarchy { get { return active && Alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Calls the method, private ones too, on each component that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			// A method that no component has is silently skipped, unlike Unity, whose default
			// SendMessage options log an error when there is no receiver.
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Alive { get { return !gone && gameObject.Alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the host resumes it in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }

		/// <summary>Like Unity, this stops only coroutines started by name, and none are here.</summary>
		public void StopCoroutine(string methodName) {}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>World position and rotation, local scale; enumerates its children.</summary>
	public class Transform : Component, IEnumerable {
		/// <summary>
		/// A plain stored world position: moving a parent leaves its children where they are,
		/// unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		internal Vector3 lossyScale {
			get {
				Vector3 p = parent ? parent.lossyScale : new Vector3(1, 1, 1);
				return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
			}
		}

		public IEnumerator GetEnumerator() {
			return Host.objects.Where(o => o && o.transform.parent == this).Select(o => o.transform).ToList().GetEnumerator();
		}
	}
}
