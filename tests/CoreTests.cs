// The rules the jobs rest on: the encryption wrapper, ProGrids' helpers and the scene manager's level score.
using System;
using System.IO;
using IxneLor;
using ProGrids;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CoreTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder, so a prefs file saved by one test never reaches
		/// another.
		/// </summary>
		readonly string home = Path.Combine(Path.GetTempPath(), "scwg-core-" + Guid.NewGuid().ToString("N"));

		public CoreTests()
		{
			Directory.CreateDirectory(home);
			// On Linux and macOS, .NET takes ApplicationData from XDG_CONFIG_HOME, so PlayerPrefs
			// reads and writes its file under this temporary folder. Reload then drops values
			// cached from an earlier path, and the next read uses the new one.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			PlayerPrefs.Reload();
		}

		public void Dispose()
		{
			// The delete is recursive, so it also removes any prefs file a test saved.
			Directory.Delete(home, true);
		}

		[Fact]
		public void EncryptionRoundTripsAndRefusesTextThatIsNotBase64()
		{
			string secret = sellario_EncryptionWrapper.EncryptRijndael("ACH1-=~=-1", "CHANGE_ME_ACHIEVEMENT_SALT");

			Assert.NotEqual("ACH1-=~=-1", secret);
			Assert.Equal("ACH1-=~=-1", sellario_EncryptionWrapper.DecryptRijndael(secret, "CHANGE_ME_ACHIEVEMENT_SALT"));
			// Text that is not Base64 must give null rather than throw.
			Assert.Null(sellario_EncryptionWrapper.DecryptRijndael("not base64!", "CHANGE_ME_ACHIEVEMENT_SALT"));
		}

		[Fact]
		public void ProGridsMasksSnapUnitsAndFrustum()
		{
			var v = new Vector3(2f, 3f, 4f);
			// NegY clears y only, AxisMask with NegZ keeps z only, and None leaves the vector as
			// it was.
			Assert.Equal(new Vector3(2f, 0f, 4f), pg_Enum.InverseAxisMask(v, Axis.NegY));
			Assert.Equal(new Vector3(0f, 0f, 4f), pg_Enum.AxisMask(v, Axis.NegZ));
			Assert.Equal(v, pg_Enum.AxisMask(v, Axis.None));
			Assert.Equal(0.0254f, pg_Enum.SnapUnitValue(SnapUnit.Inch), 4);
			Assert.Equal(5f, pg_Enum.SnapUnitValue(SnapUnit.Parsec));

			Camera cam = new GameObject("Cam").AddComponent<Camera>();
			// With a camera at the origin, a point 10 ahead on z is inside and one 10 behind is
			// not. A point 100 to the side at the same depth also falls outside.
			Assert.True(cam.InFrustum(new Vector3(0f, 0f, 10f)));
			Assert.False(cam.InFrustum(new Vector3(0f, 0f, -10f)));
			Assert.False(cam.InFrustum(new Vector3(100f, 0f, 10f)));
		}

		[Fact]
		public void LevelScoreNeedsAHigherScoreAndNoWorseMedal()
		{
			sellario_SceneManager sm = sellario_SceneManager.GetInstance();
			sm.ResetData();
			// Every cell is filled so each lookup finds an entry. The asserts check cell [3, 1],
			// the cell picked by currentLevelIndex 3 and currentPageIndex 1.
			sm.levelData = new sellario_SceneManagerLevelData[10, 10];
			for (int i = 0; i < 10; i++)
				for (int j = 0; j < 10; j++)
					sm.levelData[i, j] = new sellario_SceneManagerLevelData();
			sm.currentLevelIndex = 3;
			sm.currentPageIndex = 1;
			var medal = sellario_SceneManagerLevelData.medal_enum.silver_medal;

			// Without a medal the score is neither kept as the best nor added to the total, however often it comes.
			Assert.True(sellario_SceneManager.UpdateLevelScore(30, sellario_SceneManagerLevelData.medal_enum.no_medal));
			Assert.True(sellario_SceneManager.UpdateLevelScore(30, sellario_SceneManagerLevelData.medal_enum.no_medal));
			Assert.Equal(0, sm.gameScore);
			Assert.Equal(0, sm.levelData[3, 1].bestScore);
			// A silver 50 is the first score with a medal, so it is kept as the best and added to
			// the total: 0 + 50 = 50.
			Assert.True(sellario_SceneManager.UpdateLevelScore(50, medal));
			Assert.Equal(50, sm.gameScore);
			// An equal score with the same medal is no improvement, so the call returns false and
			// the total stays 50.
			Assert.False(sellario_SceneManager.UpdateLevelScore(50, medal));
			// A higher score with a worse medal is refused too, so the best stays 50 with silver.
			Assert.False(sellario_SceneManager.UpdateLevelScore(80, sellario_SceneManagerLevelData.medal_enum.bronze_medal));
			Assert.Equal(50, sm.levelData[3, 1].bestScore);
			Assert.Equal(medal, sm.levelData[3, 1].bestStars);
		}
	}
}
