// Stand-in for Unity's UnityEngine.UI.Text (not the engine): a UI label holding its string.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		string value = string.Empty;

		// Never null: null is stored as the empty string, as Unity does.
		public string text
		{
			get { return value; }
			set { this.value = value ?? string.Empty; }
		}
	}
}
