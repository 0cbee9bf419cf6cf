/*
 * Plays a movie texture from Start and stretches it over the whole screen on each GUI pass.
 */
using UnityEngine;

using IxneLor;

public class PlayBBLogo : MonoBehaviour {

	[SerializeField] private MovieTexture myMovie;

	void Start(){
		myMovie.Play();
	}


	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myMovie);
	}
}
