using UnityEngine;
using IxneLor;

/// <summary>
/// Relies on a single scene object literally named "sellario_QuickAchievements"; if it is missing,
/// achObject stays null and every button method below throws.
/// </summary>
public class QuickAchievementsExample : MonoBehaviour
{
	private sellario_QuickAchievements achObject;
	
	void Start ()
	{
		// Make sure you add a sellario_QuickAchievements prefab and not a static one in the scene first!
		// You will get an error telling you that there is no achievement object (or you can't fid it) if you don't add the achievement prefab beforehand.
		achObject = sellario_QuickAchievements.GetAchievementPrefabInScene ();
	}

	public void GetAchievement1 ()
	{
		// You need the achievement id to refere to it here.
		// You can go to the achievements data file to edit the achievements
		achObject.SetAchievement ("ACH1", 1f);
	}
	
	public void GetAchievement2 ()
	{
		// Adds half a point per call, so an achievement needing 1 unlocks on the second call.
		achObject.SetAchievement ("ACH2", 0.5f);
	}
	
	public void ResetAchievements ()
	{
		// Reset all the achievements (to lock all of them)
		achObject.Reset ();
	}
	
}
