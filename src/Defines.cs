using UnityEngine;
using System;
using IxneLor;

/// <summary>
/// Static class for defines that should be accessible from any other script.
/// </summary>
public static class Defines
{
	// tags
	[HideInInspector]
	public static readonly string trainTag = "tagTrain";

	// Path for the save data on PC and Android
	[HideInInspector]
	public static readonly string dataSavePath = "/Northwind Games/SCWG";

	// The xml path where the other xml files are found
	[HideInInspector]
	public static readonly string dataXMLPath = "Game_Data/xml";

	// The jocker card's name
	[HideInInspector]
	public static readonly string bonusJockerName = "jocker";

	// The wilcard name
	[HideInInspector]
	public static readonly string bonusWildCardName = "wild_card";

	// Train station's building name
	[HideInInspector]
	public static readonly string TrainStationBuildingName = "BuildingTrainStation";

	// Generall store building name
	[HideInInspector]
	public static readonly string GeneralStoreBuildingName = "BuildingGeneralStore";

	// Played first match3 key
    [HideInInspector]
    public static readonly string PlayedFirstMatch3Key = "PlayerFirstMatch3";

	// Get save path in the user's application data folder
	public static string GetSavePath()
	{
		// dataSavePath begins with a slash, so plain concatenation places the save folder inside
		// the per-user application data folder.
		return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dataSavePath;
	}

	// Get xml path
	public static string GetXMLPath()
	{
		// Returned as stored. It is a relative path with no root prepended.
		return dataXMLPath;
	}

	/// <summary>
	/// Gets the prefab default key used for the encoding variable names.
	/// </summary>
	/// <returns>The prefab default key.</returns>
	public static string GetPrefabDefaultKey()
	{
		// The trailing dot separates the prefix from the option name in every PlayerPrefs key.
		// Changing the company or product name in player settings changes all keys, so values
		// saved earlier are no longer found.
		return Application.companyName + "." + Application.productName + ".";
	}

	/// <summary>
	/// Gets the sound volume. Format 0.0-1.0
	/// </summary>
	/// <returns>The sound volume.</returns>
	public static float GetSoundVolume()
	{
		string prefabDefaultKey  = GetPrefabDefaultKey();
		// Falls back to 1.0 (full volume) when the key has never been saved.
		return PlayerPrefs.GetFloat(prefabDefaultKey + sellario_PrefsDefines.sfxVolumeOption, 1.0f);
	}

	/// <summary>
	/// Gets the music volume. Format 0.0-1.0
	/// </summary>
	/// <returns>The music volume.</returns>
	public static float GetMusicVolume()
	{
		string prefabDefaultKey  = GetPrefabDefaultKey();
		// Same prefix rule as GetSoundVolume. An unsaved key gives full volume.
		return PlayerPrefs.GetFloat(prefabDefaultKey + sellario_PrefsDefines.musicVolumeOption, 1.0f);
	}
}
