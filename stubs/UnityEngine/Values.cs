// A stand-in for the game engine's value types: only what the scripts in src/ and the example host use.
namespace UnityEngine {

	/// <summary>
	/// Plain value types with no arithmetic operators, and a colour without alpha, unlike Unity's
	/// versions of these types.
	/// </summary>
	public struct Vector2 {
		public float x, y;
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b;
		public static Color white { get { return new Color(1, 1, 1); } }

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public enum KeyCode {
		Escape
	}

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
	}
}
