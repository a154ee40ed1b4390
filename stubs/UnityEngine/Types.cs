// Stand-in for the Unity engine, which can't be had here: its value types, assets, audio, sprites
// and immediate-mode GUI buttons. Only the members that the scripts in src/ call, plus the few
// that the host in example/ needs to read what the screen shows and plays.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) {
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return a + (b - a) * t;
		}
	}

	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class GUITexture : Component {
	}

	// Keeps the clip, whether it loops and whether it plays; no sound comes out.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class RectOffset {
		public int left, right, top, bottom;
	}

	public class GUIStyle {
		public RectOffset padding = new RectOffset();

		public static GUIStyle none {
			get { return new GUIStyle(); }
		}
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI {
		public static Color backgroundColor;
		public static GUISkin skin = new GUISkin();

		public static bool Button(Rect position, Texture image) {
			return Button(position, image, skin.button);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return Tapped(position);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Tapped(position);
		}

		// The first button drawn in a frame whose rect holds the tap takes it.
		static bool Tapped(Rect position) {
			if (Input.tap == null || !position.Contains(Input.tap.Value))
				return false;
			Input.tap = null;
			return true;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}
