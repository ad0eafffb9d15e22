// A plain stand-in of the Unity engine, not the engine: textures, renderers, immediate-mode GUI
// (recorded for the host to print), colliders with a raycast, sound and canvas groups.
using System.Linq;

namespace UnityEngine {
	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public enum TextAnchor { UpperLeft, UpperRight }

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
	}

	// Draws nothing: records each label's text and each texture's name for the host to print.
	public static class GUI {
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add((image.name ?? "texture") + (color.a < 1 ? " " + color.a.ToString("F1") : "")); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.drawn.Add(text.Replace("\n", " ")); }
	}

	public class Collider : Behaviour {
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider {
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		// Each collider is a sphere around its object's position; one that holds the ray's start is left out.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = maxDistance };
			var d = direction * (1 / direction.magnitude);
			foreach (var c in Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled)) {
				var to = c.transform.position - origin;
				float along = to.x * d.x + to.y * d.y + to.z * d.z, off = to.magnitude * to.magnitude - along * along;
				if (to.magnitude <= c.radius || along < 0 || off > c.radius * c.radius)
					continue;
				float distance = along - (float)System.Math.Sqrt(c.radius * c.radius - off);
				if (distance <= hit.distance)
					hit = new RaycastHit { collider = c, distance = distance };
			}
			return hit.collider != null;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class CanvasGroup : Component {
		public float alpha;
		public bool interactable, blocksRaycasts;
	}
}
