// Stand-in for the Unity engine: the handle the host drives. It holds the scene, loads levels by name and plays
// one frame: Start, physics, collision and trigger messages, Update, OnGUI, then Destroy, LoadLevel and Quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)> ();
		public static bool quit;
		internal static string level;
		internal static readonly List<Object> destroyed = new List<Object> ();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// Replaces the scene with the level registered under this name, starting with no key down.
		public static void Load (string name) {
			objects = new List<GameObject> ();
			contacts.Clear ();
			touching.Clear ();
			destroyed.Clear ();
			quit = false;
			Input.held = new HashSet<KeyCode> ();
			levels[name] ();
			StartBehaviours ();
		}

		public static void Frame (float step, params KeyCode[] keys) {
			Time.deltaTime = step;
			Input.last = Input.held;
			Input.held = new HashSet<KeyCode> (keys);
			StartBehaviours ();
			List<Component> all = objects.SelectMany (o => o.components).ToList ();
			List<Collider> colliders = all.OfType<Collider> ().ToList ();

			HashSet<(Collider, Collider)> contactsNow = new HashSet<(Collider, Collider)> ();
			foreach (Rigidbody body in all.OfType<Rigidbody> ()) {
				Transform t = body.transform;
				body.velocity = body.velocity + Physics.gravity * step;
				t.position = t.position + body.velocity * step;
				Collider box = body.GetComponent<Collider> ();
				// Pushes the body out only along y, onto the solid's top or under its bottom by
				// the sign of its y velocity, and zeroes that velocity; Unity resolves contacts in
				// any direction.
				foreach (Collider solid in colliders.Where (c => !c.isTrigger && c != box && box.Overlaps (c))) {
					float gap = (box.size.y + solid.size.y) / 2;
					t.position.y = solid.transform.position.y + (body.velocity.y > 0 ? -gap : gap);
					body.velocity.y = 0;
					contactsNow.Add ((box, solid));
					if (!contacts.Contains ((box, solid))) {
						Send (box.gameObject, "OnCollisionEnter", new Collision { gameObject = solid.gameObject });
						Send (solid.gameObject, "OnCollisionEnter", new Collision { gameObject = box.gameObject });
					}
				}
			}
			// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and OnCollisionExit.
			contacts = contactsNow;

			HashSet<(Collider, Collider)> touchingNow = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// A trigger pair gets messages even when neither object has a Rigidbody, which
					// Unity requires.
					if ((a.isTrigger || b.isTrigger) && a.Overlaps (b)) {
						touchingNow.Add ((a, b));
						SendBoth (a, b, touching.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
					}
				}
			}
			foreach ((Collider a, Collider b) in touching.Where (pair => !touchingNow.Contains (pair))) {
				SendBoth (a, b, "OnTriggerExit");
			}
			touching = touchingNow;

			drawn.Clear ();
			foreach (MonoBehaviour behaviour in all.OfType<MonoBehaviour> ()) {
				Send (behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in all.OfType<MonoBehaviour> ()) {
				Send (behaviour, "OnGUI");
			}

			objects.RemoveAll (destroyed.Contains);
			destroyed.Clear ();
			if (level != null) {
				string name = level;
				level = null;
				Load (name);
			}
		}

		static void StartBehaviours () {
			foreach (MonoBehaviour behaviour in objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ()) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			}
		}

		static void SendBoth (Collider a, Collider b, string message) {
			Send (a.gameObject, message, b);
			Send (b.gameObject, message, a);
		}

		static void Send (GameObject target, string message, object argument) {
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (behaviour, message, argument);
			}
		}

		// The scripts' message methods are private: call them by name, as Unity does.
		static void Send (MonoBehaviour behaviour, string message, params object[] arguments) {
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (behaviour, arguments);
			}
		}
	}
}
