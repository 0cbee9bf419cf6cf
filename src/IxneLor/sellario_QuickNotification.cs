using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	public class sellario_QuickNotification : MonoBehaviour
	{
		/// <summary>
		/// Seconds the notice stays fully shown before sliding back up.
		/// </summary>
		public float notificationDuration = 2;
		/// <summary>
		/// Used as a Lerp factor per frame, so motion eases out and never reaches the target
		/// exactly.
		/// </summary>
		public float notificationAnimationSpeed = 0.5f;

		// This is the amount the notification gets down.
		[Tooltip ("This is the amount the notification gets down.")]
		[SerializeField]
		private float differcePosY = 1.7f;
		// This is the initial height, so we can remove notifications faster via it.
		[SerializeField]
		[Tooltip ("This is the initial notification position (right above the screen).")]
		private float initialPosY = 6f;
		private GameObject notificationObject;
		private float begin;
		/// <summary>
		/// Moves HIDDEN -&gt; GETIN -&gt; SHOWN -&gt; GETOUT -&gt; HIDDEN; starting a new notice
		/// while one is active destroys the old one and restarts at GETIN.
		/// </summary>
		private int state = NOTIF_HIDDEN;
		// Notification states
		private const int NOTIF_HIDDEN = 0;
		private const int NOTIF_GETIN = 1;
		private const int NOTIF_SHOWN = 2;
		private const int NOTIF_GETOUT = 3;

		// This is the only method we have to remember
		public void StartNotification (string notificationText)
		{
			if (notificationObject != null) {
				Destroy (notificationObject);
				notificationObject = null;
				state = NOTIF_HIDDEN;
			}
			// First get the canvas to add the object to it.
			GameObject canvasObject = GameObject.Find ("CanvasIGM");
			if (canvasObject == null) {
				canvasObject = GameObject.Find ("Canvas");
			}
			if (canvasObject == null) {
				Debug.LogWarning ("Can't get the canvas.");
				return;
			}
			notificationObject = Instantiate (Resources.Load ("Notification", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			if (notificationObject == null) {
				Debug.LogWarning ("Can't get the notification object.");
				return;
			}
			notificationObject.transform.SetParent (canvasObject.transform, true);
			notificationObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			// Starts at initialPosY, above the visible area, then slides down to differcePosY.
			notificationObject.transform.localPosition = new Vector3 (0, initialPosY, 1f);
			Text[] notifyTexts = notificationObject.GetComponentsInChildren<Text> ();
			foreach (Text trans in notifyTexts) {
				if (trans.name == "Description") {
					trans.text = notificationText;
				}
			}
			// Set the start position, so we know from where to lerp the coordinates.
			begin = notificationObject.transform.localPosition.y;
			// Update only animates when the state is not hidden, so this line starts the
			// animation.
			state = NOTIF_GETIN; 	// Get in
		}

		void Update ()
		{
			if (state == NOTIF_GETIN) {
				// This way we know if we're already down or now.
				if ((int)differcePosY < (int)notificationObject.transform.localPosition.y) {
					// Lerp towards target coordinates
					notificationObject.transform.localPosition = Vector3.Lerp (notificationObject.transform.localPosition, new Vector3 (0, differcePosY, 0), Time.deltaTime * notificationAnimationSpeed);
				} else {
					state = NOTIF_SHOWN; 	// Notification is shown.
					// begin now holds a time, not a position, while in the shown state.
					begin = Time.time;
				}
			}
			if (state == NOTIF_SHOWN) {
				if (begin + notificationDuration <= Time.time) {
					state = NOTIF_GETOUT; 	// Get out
					begin = notificationObject.transform.localPosition.y;
				}
			}
			if (state == NOTIF_GETOUT) {
				// This way we know if we're already up or now.
				if ((int)initialPosY - 1 > (int)notificationObject.transform.localPosition.y) {
					// Lerp towards target coordinates
					notificationObject.transform.localPosition = Vector3.Lerp (notificationObject.transform.localPosition, new Vector3 (0, initialPosY, 0), Time.deltaTime * notificationAnimationSpeed);
				} else {
					state = NOTIF_HIDDEN; 	// Notification is hidden.
					begin = initialPosY;
					Destroy (notificationObject);
					notificationObject = null;
				}
			}
		}
	}
}
