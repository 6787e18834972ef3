// Stand-in for the Unity engine: the components and assets the scripts use. Nothing is rendered or
// played: each holds the state it is given.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public int playing;
		public void Play(int stateNameHash) { playing = stateNameHash; }

		// FNV-1a: stable from one run to the next.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach(char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		// No particles are simulated: there are none to clear.
		public void ClearParticles() { }
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Unlike Unity, which returns the enabled camera tagged MainCamera, this stub ignores tags
		/// and returns the first enabled camera on an active object in EngineHost.objects.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject g in EngineHost.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if(c != null && c.enabled && g.activeInHierarchy)
						return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 pos = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(pos.x + (p.x / Screen.width - .5f) * 2 * orthographicSize * aspect, pos.y + (p.y / Screen.height - .5f) * 2 * orthographicSize, pos.z + p.z);
		}
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}
}
