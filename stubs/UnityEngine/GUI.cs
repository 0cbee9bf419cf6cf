// Stand-in for Unity's UnityEngine.GUI (not the engine): DrawTexture remembers what was drawn this frame,
// for the start's screen listing (the engine clears the list before each frame's OnGUI).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		public static List<string> drawnThisFrame = new List<string>();

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
				throw new ArgumentException("null texture passed to GUI.DrawTexture");
			CultureInfo c = CultureInfo.InvariantCulture;
			string entry = "texture " + image.name + " at (" + position.x.ToString(c) + ", " + position.y.ToString(c) + ", "
				+ position.width.ToString(c) + ", " + position.height.ToString(c) + ")";
			MovieTexture movie = image as MovieTexture;
			if (movie != null)
				entry += movie.isPlaying ? ", movie playing" : ", movie stopped";
			drawnThisFrame.Add(entry);
		}
	}
}
