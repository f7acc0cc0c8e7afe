// Stand-in for the Unity engine's components and assets: Camera, Collider, Rigidbody, Renderer,
// Material, Texture, Shader, Animation, AudioSource, TextMesh, GUIStyle. Nothing is drawn, played
// or simulated: each keeps the state that the game sets and reads.
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Component {
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera mainCamera {
			get { return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}

		/// <summary>One screen pixel is one world unit: the ray starts at the camera moved by (p.x, p.y).</summary>
		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray { origin = transform.position + new Vector3(p.x, p.y, 0) };
		}
	}

	public class Collider : Component {}

	public class Rigidbody : Component {
		public Vector3 force;
		public Vector3 angularVelocity;
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Renderer : Component {
		public Material material = new Material();

		internal override Component Copy() {
			Renderer r = (Renderer)base.Copy();
			r.material = new Material { mainTexture = material.mainTexture, shader = material.shader, colors = new Dictionary<string, Color>(material.colors) };
			return r;
		}
	}

	public class Material {
		public Texture mainTexture;
		public Shader shader;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string property) { return colors.GetValueOrDefault(property); }
		public void SetColor(string property, Color color) { colors[property] = color; }
		public override string ToString() { return "Material(" + mainTexture + ")"; }
	}

	public class Texture : Object {}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Animation : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIStyle {}
}
