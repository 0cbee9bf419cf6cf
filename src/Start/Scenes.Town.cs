// The town: TownLevel and the level selector's "LevelButton" prefab.
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		static GameObject LevelButtonPrefab() { return new GameObject("LevelButton"); }
		static void TownLevel() { }
	}
}
