// Stand-in for the Unity engine's immediate-mode GUI and its look: GUI, GUIStyle, Texture2D and
// Material. Nothing is drawn; the texts are kept for the host to read, and a button returns true
// when the host has clicked its text.
using System.Collections.Generic;

namespace UnityEngine {

	public static class GUI {
		public static int depth;
		public static Color color = Color.white;

		public static void Box (Rect position, string text, GUIStyle style) { Host.Drawn(text, false); }

		public static bool Button (Rect position, string text, GUIStyle style) {
			Host.Drawn(text, true);
			return Host.Clicked(text);
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		public static void EndScrollView () { }

		public static void DrawTexture (Rect position, Texture image) { }
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public static readonly Texture2D whiteTexture = new Texture2D(1, 1);

		public Texture2D (int width, int height) { }
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color = Color.white;

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetTexture (string name, Texture value) { textures[name] = value; }

		public Texture GetTexture (string name) {
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}

		public void SetTextureOffset (string name, Vector2 value) { offsets[name] = value; }

		public Vector2 GetTextureOffset (string name) {
			Vector2 v;
			return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}
	}
}
