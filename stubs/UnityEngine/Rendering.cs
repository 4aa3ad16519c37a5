// Stand-in for the game engine: what the scripts draw with, the camera and the screen. Nothing is
// drawn; the values are kept for the host to read.

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = new Vector2(0, 0);
		public Vector2 mainTextureScale = new Vector2(1, 1);

		internal Material Copy() {
			return (Material)MemberwiseClone();
		}
	}

	public class Renderer : Component {
		Material ownMaterial;

		public bool enabled = true;

		/// <summary>Each renderer has a material of its own.</summary>
		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}

		internal override Component CloneFor(GameObject owner) {
			Renderer copy = (Renderer)base.CloneFor(owner);
			if (ownMaterial != null) copy.ownMaterial = ownMaterial.Copy();
			return copy;
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class TextAsset : Object {
		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class Light : Behaviour {
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	/// <summary>An orthographic camera; its roll turns the screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>The enabled camera of the object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject obj in Host.objects) {
					Camera camera = obj.GetComponent<Camera>();
					if (obj.Live && obj.tag == "MainCamera" && camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unitsPerPixel = orthographicSize / (Screen.height / 2f);
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel,
			                            (position.y - Screen.height / 2f) * unitsPerPixel,
			                            position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
		public static bool showCursor;
		public static bool lockCursor;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum ScreenOrientation {
		Unknown, Portrait
	}
}
