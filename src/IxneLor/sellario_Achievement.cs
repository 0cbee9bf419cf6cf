/*
 * Plain data for one achievement: sellario_QuickAchievements fills these fields from its XML data
 * and keeps the display button in achivementObject.
 */
using UnityEngine;

namespace IxneLor
{
	public class sellario_Achievement
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public string description = string.Empty;
		public string descriptionLocked = string.Empty;
		/// <summary>
		/// The accumulated score must reach this value to unlock.
		/// </summary>
		public float scoreToUnlock = 1f;
		public bool displayRemaining = false;
		public string displayRemainingText = string.Empty;

		public string image = "AchImage";
		public string imageLocked = "AchImageLocked";

		public GameObject achivementObject;
	}
}
