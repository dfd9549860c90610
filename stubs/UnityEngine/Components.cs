// A stand-in for the game engine's components: no physics, rendering, animation playback or sound.
// What the scripts set is kept, so that the host can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Each component only records what scripts call or set, so the host can inspect the results
	/// afterwards.
	/// </summary>
	public sealed class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 size { get; set; } = new Vector2(1, 1);

		// A box of that size centred on its object's position.
		public bool OverlapPoint(Vector2 point) {
			Vector3 centre = transform.position;
			return enabled && gameObject.activeInHierarchy && Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	public sealed class Rigidbody2D : Component {
		public readonly List<Vector2> forces = new List<Vector2>();
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }

		/// <summary>
		/// Only queues the force in the list, unlike Unity, where the force changes the body's
		/// velocity during physics steps.
		/// </summary>
		public void AddForce(Vector2 force) {
			forces.Add(force);
		}
	}

	public sealed class Camera : Behaviour {
		public static Camera main {
			get {
				foreach (GameObject gameObject in Application.objects) {
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled && gameObject.activeInHierarchy && gameObject.tag == "MainCamera") {
						return camera;
					}
				}
				return null;
			}
		}

		// Screen and world coordinates are the same here.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public sealed class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public sealed class Animator : Behaviour {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) {
			triggers.Add(name);
		}

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.TryGetValue(name, out bool value) && value;
		}
	}

	public sealed class Animation : Behaviour {
	}

	public sealed class TextMesh : Component {
		public string text { get; set; } = "";
	}

	public sealed class Sprite : Object {
	}

	public sealed class SpriteRenderer : Component {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class Collision2D {
		public Transform transform { get; }

		public Collision2D(Transform transform) {
			this.transform = transform;
		}
	}
}
