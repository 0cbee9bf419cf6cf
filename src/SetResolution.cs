using UnityEngine;
using IxneLor;

public class SetResolution : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the saved options when the scene starts so that resolution is set before play.
		sellario_Singleton<sellario_QuickOptions>.GetInstance().LoadOptions(true);
	}

}
