/*
 * Stand-in for the Unity engine, not the engine itself: the 2D GUI. Nothing is drawn; what the last
 * OnGUI pass drew is kept for the start program to show.
 */
using System.Collections.Generic;

namespace UnityEngine {

	public static class GUI {

		public static readonly GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		// The controls of the last OnGUI pass, rectangles with y from the top.
		public static readonly List<(string kind, string label, Rect rect, float value)> drawn = new List<(string, string, Rect, float)>();

		// This frame's click, y from the top; the first button under it takes it.
		internal static Vector2? click;

		public static bool Button(Rect position, string text) {
			drawn.Add(("button", text, position, 0f));
			if (click.HasValue && position.Contains(click.Value)) {
				click = null;
				return true;
			}
			return false;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if (click.HasValue && position.Contains(click.Value)) {
				value = leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue);
			}
			drawn.Add(("slider", "", position, value));
			return value;
		}

		public static void DrawTexture(Rect position, Texture2D image) {
			drawn.Add(("texture", "", position, color.a));
		}
	}

	public class GUISkin {

		readonly GUIStyle button = new GUIStyle();

		public GUIStyle GetStyle(string styleName) {
			return button;
		}
	}

	public class GUIStyle {

		public int fontSize;
	}

	// Shown at transform.position times the screen size.
	public class GUIText : Component {

		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		public Color color = Color.white;
	}

	public class GUITexture : Component {

		public Color color = Color.white;
		public Rect pixelInset;

		public Rect GetScreenRect() {
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) {
			return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class TextMesh : Component {

		public string text = "";
	}

	// No pixels are kept: nothing is drawn.
	public class Texture2D {

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
		}

		public void SetPixel(int x, int y, Color color) {
		}

		public void Apply() {
		}
	}
}
