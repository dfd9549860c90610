// A stand-in for the game engine's input, levels, frames and screen. The host registers a builder for each
// level, hands in the input for one frame and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Input {
		static bool mouseDown;
		static KeyCode? keyDown;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button) {
			return mouseDown && button == 0;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}

		// The mouse button 0 pressed at position, for the next frame.
		public static void Click(Vector3 position) {
			mousePosition = position;
			mouseDown = true;
		}

		// The key pressed, for the next frame.
		public static void Press(KeyCode key) {
			keyDown = key;
		}

		internal static void Clear() {
			mouseDown = false;
			keyDown = null;
			touches = new Touch[0];
		}
	}

	public static class Application {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static int requested = -1;
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index) {
			requested = index;
		}

		public static void RegisterLevel(int index, Action build) {
			builders[index] = build;
		}

		// One frame: each enabled script on an active object gets Start once, then FixedUpdate, then Update.
		// The input is cleared after it; a level asked for during it then replaces the loaded one, and true is returned.
		public static bool RunFrame() {
			foreach (string message in new[] { "Start", "FixedUpdate", "Update" }) {
				foreach (GameObject gameObject in objects.ToArray()) {
					foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>()) {
						if (behaviour == null || !behaviour.enabled || !gameObject.activeInHierarchy) {
							continue;
						}
						if (!behaviour.started) {
							behaviour.started = true;
							behaviour.Call("Start", null);
						}
						if (message != "Start") {
							behaviour.Call(message, null);
						}
					}
				}
			}
			Input.Clear();
			if (requested < 0) {
				return false;
			}
			foreach (GameObject gameObject in objects.ToArray()) {
				Object.Destroy(gameObject);
			}
			loadedLevel = requested;
			requested = -1;
			builders[loadedLevel]();
			return true;
		}
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
