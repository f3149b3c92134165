// Stand-in for Unity 4.6's renderers and render assets (Renderer, SpriteRenderer, MeshRenderer, TextMesh, GUIText, Material, Sprite, Texture2D, Font, ParticleSystem): values and play state only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial;
		bool instanced;

		// As in Unity, the first read of material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
		}

		// World-space box of what the renderer shows; an empty box at the position when it shows nothing.
		public Bounds bounds { get { Bounds? b = LocalBounds(); return b == null ? new Bounds(transform.position, Vector3.zero) : ToWorld(b.Value); } }
		internal virtual Bounds? LocalBounds() { return null; }

		Bounds ToWorld(Bounds local)
		{
			Quaternion r = transform.rotation;
			Vector3 e = Vector3.Scale(local.extents, transform.lossyScale);
			Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
			Vector3 size = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z)) * 2f;
			return new Bounds(transform.TransformPoint(local.center), size);
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override Bounds? LocalBounds() { return sprite == null ? (Bounds?)null : sprite.bounds; }
	}

	public class MeshRenderer : Renderer
	{
		// A text mesh's box grows with its longest line and its line count.
		internal override Bounds? LocalBounds() { TextMesh t = GetComponent<TextMesh>(); return t == null ? (Bounds?)null : t.LocalBounds(); }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;

		// Lines are fontSize / 10 units tall at characterSize 1 (size 0 takes the font's 16), characters half as wide.
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			float em = characterSize * (fontSize > 0 ? fontSize : 16) * 0.1f;
			return new Bounds(Vector3.zero, new Vector3(longest * em * 0.5f, lines.Length * em, 0f));
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

		// Nothing is rendered, so there is no frame buffer to read and no pixels to upload.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;

		// pivot is given normalized (0..1 of rect) and kept in pixels, as Unity does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}

		public Bounds bounds
		{
			get { return new Bounds(new Vector3(rect.width * 0.5f - pivot.x, rect.height * 0.5f - pivot.y) / pixelsPerUnit, new Vector3(rect.width, rect.height) / pixelsPerUnit); }
		}
	}

	public class Font : Object { }

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }

		// Like Unity's defaults, Play and Stop reach the active particle systems below this one too.
		public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = false; }
	}
}
