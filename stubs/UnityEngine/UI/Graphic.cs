// Stand-in for Unity's UnityEngine.UI.Graphic (not the engine): the common base of the drawn UI elements (Text, Image).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
	}
}
