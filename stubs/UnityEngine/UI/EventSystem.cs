// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (not the engine): the one current event system, which remembers the selected object.
namespace UnityEngine.EventSystems
{
	// A plain object made on first use rather than a scene component, so `current` is always there.
	public class EventSystem
	{
		static EventSystem instance;

		public static EventSystem current
		{
			get
			{
				if (instance == null)
					instance = new EventSystem();
				return instance;
			}
		}

		GameObject selected;

		// The selected object, or null when none is selected or it has been destroyed.
		public GameObject currentSelectedGameObject { get { return selected == null ? null : selected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			this.selected = selected;
		}
	}
}
