// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (not the engine): the base behaviour of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
