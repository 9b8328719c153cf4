// Stand-in for the Unity engine: the scene's objects and their components, written from the scripts' calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies only the name plus "(Clone)", the tag, the given position and the renderer's main
		/// texture, with no other components; Unity copies every component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			if (source.renderer != null) {
				copy.AddComponent<Renderer> ().material.SetTexture ("_MainTex", source.renderer.material.GetTexture ("_MainTex"));
			}
			return copy;
		}

		/// <summary>
		/// Only whole objects leave the scene at frame end, so destroying a component has no effect
		/// here, while Unity removes it.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.destroyed.Add (obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Camera : Component {
	}

	public class Transform : Component {
		public Vector3 position;

		public void Translate (float x, float y, float z) {
			position = position + new Vector3 (x, y, z);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Renderer : Component {
		public readonly Material material = new Material ();
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2> ();

		public void SetTexture (string property, Texture texture) { textures[property] = texture; }
		public void SetTextureOffset (string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale (string property, Vector2 scale) { scales[property] = scale; }
		public Texture GetTexture (string property) { return textures.GetValueOrDefault (property); }
		public Vector2 GetTextureOffset (string property) { return offsets.GetValueOrDefault (property); }
		public Vector2 GetTextureScale (string property) { return scales.GetValueOrDefault (property, new Vector2 (1, 1)); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		// One 0.02 s physics step of the force on a body of mass 1.
		public void AddRelativeForce (float x, float y, float z) {
			velocity = velocity + new Vector3 (x, y, z) * 0.02f;
		}
	}

	// A box around its object's position; boxes meet in x and y.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps (Collider other) {
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs (a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs (a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}
}
