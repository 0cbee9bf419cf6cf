// The story and level scenes: Intro, stage_Intro1, Intro2, stage_Intro2, Game, GameIGM, GameM3, Outro.
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		static void Intro() { }
		static void StageIntro1() { }
		static void Intro2() { }
		static void StageIntro2() { }
		static void Game() { }
		static void GameIGM() { }
		static void GameM3() { }
		static void Outro() { }
	}
}
