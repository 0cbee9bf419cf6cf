/*
 * On enable, shows the Animator's object and moves it, then this one, last among siblings.
 */
using UnityEngine;

namespace IxneLor
{
	public class sellario_SELLARIOFocus : MonoBehaviour
	{
		public Animator anim;
		
		void OnEnable ()
		{
			if (anim) {
				anim.gameObject.SetActive (true);
				anim.transform.SetAsLastSibling ();
			}
			
			transform.SetAsLastSibling ();
		}
	}

}
