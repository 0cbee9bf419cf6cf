// Stand-in for Unity's UnityEngine.UI.Image (not the engine): a UI picture with its sprite, an override sprite and a fill amount.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;

		Sprite overrideValue;

		// The sprite shown: the override when one is set, else `sprite`.
		public Sprite overrideSprite
		{
			get { return overrideValue != null ? overrideValue : sprite; }
			set { overrideValue = value; }
		}

		float fill = 1f;

		// Kept in 0..1.
		public float fillAmount
		{
			get { return fill; }
			set { fill = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}
}
