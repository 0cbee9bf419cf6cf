// Stand-in for Unity's asset types (not the engine): Texture, Texture2D (size from a PNG header), Sprite,
// MovieTexture, TextAsset, AudioClip and AnimationClip. No pixels or sound data are kept.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int texWidth;
		internal int texHeight;

		public int width
		{
			get { return texWidth; }
		}

		public int height
		{
			get { return texHeight; }
		}
	}

	public class Texture2D : Texture
	{
		static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public Texture2D(int width, int height)
		{
			texWidth = width;
			texHeight = height;
		}

		// Takes the size from a PNG's IHDR chunk. Anything else is refused and, as in Unity, leaves an 8x8
		// placeholder.
		public bool LoadImage(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			bool png = data.Length >= 24;
			for (int i = 0; png && i < pngSignature.Length; i++)
				png = data[i] == pngSignature[i];
			png = png && data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R';
			if (!png)
			{
				texWidth = 8;
				texHeight = 8;
				return false;
			}
			texWidth = BigEndian(data, 16);
			texHeight = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] data, int at)
		{
			return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
		}
	}

	public class MovieTexture : Texture
	{
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}
	}

	public class Sprite : Object
	{
		Rect spriteRect;
		Vector2 normalizedPivot;

		Sprite()
		{
		}

		public Rect rect
		{
			get { return spriteRect; }
		}

		// As in Unity: Create takes the pivot relative to the rect (0..1), this gives it in pixels.
		public Vector2 pivot
		{
			get { return new Vector2(normalizedPivot.x * spriteRect.width, normalizedPivot.y * spriteRect.height); }
		}

		// The rect must lie inside the texture, as Unity requires.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			if (texture == null)
				throw new ArgumentNullException("texture");
			if (rect.x < 0f || rect.y < 0f || rect.width < 0f || rect.height < 0f
				|| rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new ArgumentException("Could not create sprite " + rect + " from a " + texture.width + "x" + texture.height + " texture.");
			var sprite = new Sprite();
			sprite.spriteRect = rect;
			sprite.normalizedPivot = pivot;
			return sprite;
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text)
		{
			content = text ?? string.Empty;
		}

		public string text
		{
			get { return content; }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}
}
