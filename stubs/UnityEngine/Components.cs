// A stand-in for the Unity engine: plain components for what Unity draws, plays and simulates, with named blank placeholders for art and sound.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public int sortingOrder;
	}

	// Nothing is heard: Play prints the source's name, and it plays for its clip's length.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float level = 1;
		double playedAt = double.NaN;

		public float volume { get { return level; } set { level = Math.Clamp (value, 0f, 1f); } }
		public bool isPlaying { get { return clip && Engine.time < playedAt + clip.length; } }

		public void Play ()
		{
			Console.WriteLine ("play " + name);
			playedAt = Engine.time;
		}

		public void Stop ()
		{
			playedAt = double.NaN;
		}
	}

	// Nothing is animated: only whether it is on.
	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value)
		{
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	// Nothing is simulated: the example sends the triggers.
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public bool isKinematic;
		public bool fixedAngle;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> (); } }

		// One world unit a pixel, at the given depth in front of the camera.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return new Vector3 (position.x, position.y, transform.position.z + position.z);
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// There is no renderer: the screen is blank.
		public void ReadPixels (Rect source, int destX, int destY)
		{
			Array.Clear (pixels);
		}

		public void Apply ()
		{
		}

		public byte[] EncodeToPNG ()
		{
			using (var png = new MemoryStream ()) {
				new ImageWriter ().WritePng (pixels, width, height, ColorComponents.RedGreenBlue, png);
				return png.ToArray ();
			}
		}
	}
}
