// Stand-in for Unity's UnityEngine.UI.Selectable (not the engine): the base of the UI controls: interactable, its Animator, selection.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		// The Animator on the same object (null when there is none).
		public Animator animator { get { return GetComponent<Animator>(); } }

		// Makes this the event system's selected object.
		public virtual void Select()
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}
}
