// A stand-in for the Unity engine, with no rendering, sound or physics: the components that the
// game's scripts read and set. They keep their values; nothing is drawn, played or simulated.
namespace UnityEngine {
	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		Material own;

		/// <summary>This renderer's own copy of sharedMaterial, made on first use.</summary>
		public Material material {
			get {
				if (own == null) {
					own = new Material();
					own.color = sharedMaterial.color;
					sharedMaterial = own;
				}
				return own;
			}
			set {
				own = null;
				sharedMaterial = value;
			}
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Component {
		public Material material = new Material();
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
	}

	public class BoxCollider : Component {
	}
}
