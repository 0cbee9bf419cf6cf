// The rules the jobs rest on: the save store, the encryption wrapper, ProGrids' helpers and the scene
// manager's level score and profile data.
using System;
using System.Collections.Generic;
using System.IO;
using IxneLor;
using ProGrids;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CoreTests : IDisposable
	{
		readonly string home = Path.Combine(Path.GetTempPath(), "scwg-core-" + Guid.NewGuid().ToString("N"));
		readonly sellario_QuickSerialization store;

		public CoreTests()
		{
			Directory.CreateDirectory(home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			PlayerPrefs.Reload();
			store = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
			store.ResetData();
			store.filePath = "/" + sellario_Utils.EncodeTo64("Ana") + ".sellario";
		}

		public void Dispose()
		{
			Directory.Delete(home, true);
		}

		void Fill()
		{
			store.AddData<int>("IntData", 666);
			store.AddData<string>("Position", "6;8;9");
			store.AddData<float>("FloatData", 3.14159f);
			store.AddData<bool>("Flag", true);
			store.AddData<Vector2>("Vector2", new Vector2(666f, 123f));
			store.Add1DArray<double>("DoubleArray", new double[] { 3.5, 1.25 });
			store.AddDictionary<int, int>("Cards", new Dictionary<int, int> { { 0, 1 }, { 7, 0 } });
			store.AddDictionary<string, int>("Done", new Dictionary<string, int> { { "Dialog1", 1 } });
		}

		void Check()
		{
			Assert.Equal("666", store.GetData<string>("IntData"));
			Assert.Equal(typeof(int), store.GetDataType("IntData"));
			Assert.Equal("6;8;9", store.GetData<string>("Position"));
			Assert.Equal(3.14159f, store.GetData<float>("FloatData"));
			Assert.True(store.GetData<bool>("Flag"));
			Assert.Equal(new Vector2(666f, 123f), store.GetData<Vector2>("Vector2"));
			Assert.Equal(new double[] { 3.5, 1.25 }, store.Get1DArray<double>("DoubleArray"));
			Assert.Equal(1, store.GetDictionary<int, int>("Cards")[0]);
			Assert.Equal(0, store.GetDictionary<int, int>("Cards")[7]);
			Assert.Equal(1, store.GetDictionary<string, int>("Done")["Dialog1"]);
		}

		[Fact]
		public void StoreConvertsTypesAndGivesDefaultsForMissingKeys()
		{
			store.AddData<string>("Number", "3");
			Assert.Equal(3, store.GetData<int>("Number"));
			Assert.Equal(0, store.GetData<int>("Missing"));
			Assert.Null(store.GetData<string>("Missing"));
			Assert.Empty(store.GetDictionary<string, int>("Missing"));
			store.RemoveData("Number");
			Assert.False(store.IsData("Number"));
		}

		[Fact]
		public void FilePrefsAndXmlRoundTripsKeepEveryValue()
		{
			Fill();
			store.SaveToFile();
			store.ResetData();
			store.LoadFromFile();
			Check();

			store.SaveToPrefs();
			store.ResetData();
			store.LoadFromPrefs();
			Check();

			store.SaveToXMLFile();
			store.ResetData();
			store.LoadFromXMLFile();
			Check();
		}

		[Fact]
		public void ProfileListHoldsOnlyTheFilesSaveToFileWrote()
		{
			store.SaveToFile();
			store.filePath = "/" + sellario_Utils.EncodeTo64("Bob") + ".sellario";
			store.SaveToFile();
			File.WriteAllText(Path.Combine(Defines.GetSavePath(), "notes.txt"), "not a profile");

			string[] files = store.GetBinaryFileList();

			Assert.Equal(new[] { "Ana", "Bob" }, Array.ConvertAll(files, f => sellario_Utils.DecodeFrom64(Path.GetFileNameWithoutExtension(f))));
		}

		[Fact]
		public void EncryptionRoundTripsAndRefusesTextThatIsNotBase64()
		{
			string secret = sellario_EncryptionWrapper.EncryptRijndael("ACH1-=~=-1", "CHANGE_ME_ACHIEVEMENT_SALT");

			Assert.NotEqual("ACH1-=~=-1", secret);
			Assert.Equal("ACH1-=~=-1", sellario_EncryptionWrapper.DecryptRijndael(secret, "CHANGE_ME_ACHIEVEMENT_SALT"));
			Assert.Null(sellario_EncryptionWrapper.DecryptRijndael("not base64!", "CHANGE_ME_ACHIEVEMENT_SALT"));
		}

		[Fact]
		public void ProGridsMasksSnapUnitsAndFrustum()
		{
			var v = new Vector3(2f, 3f, 4f);
			Assert.Equal(new Vector3(2f, 0f, 4f), pg_Enum.InverseAxisMask(v, Axis.NegY));
			Assert.Equal(new Vector3(0f, 0f, 4f), pg_Enum.AxisMask(v, Axis.NegZ));
			Assert.Equal(v, pg_Enum.AxisMask(v, Axis.None));
			Assert.Equal(0.0254f, pg_Enum.SnapUnitValue(SnapUnit.Inch), 4);
			Assert.Equal(5f, pg_Enum.SnapUnitValue(SnapUnit.Parsec));

			Camera cam = new GameObject("Cam").AddComponent<Camera>();
			Assert.True(cam.InFrustum(new Vector3(0f, 0f, 10f)));
			Assert.False(cam.InFrustum(new Vector3(0f, 0f, -10f)));
			Assert.False(cam.InFrustum(new Vector3(100f, 0f, 10f)));
		}

		[Fact]
		public void LevelScoreNeedsAHigherScoreAndNoWorseMedal()
		{
			sellario_SceneManager sm = sellario_SceneManager.GetInstance();
			sm.ResetData();
			sm.levelData = new sellario_SceneManagerLevelData[10, 10];
			for (int i = 0; i < 10; i++)
				for (int j = 0; j < 10; j++)
					sm.levelData[i, j] = new sellario_SceneManagerLevelData();
			sm.currentLevelIndex = 3;
			sm.currentPageIndex = 1;
			var medal = sellario_SceneManagerLevelData.medal_enum.silver_medal;

			// Without a medal the score counts but is not kept as the best.
			Assert.True(sellario_SceneManager.UpdateLevelScore(30, sellario_SceneManagerLevelData.medal_enum.no_medal));
			Assert.Equal(30, sm.gameScore);
			Assert.Equal(0, sm.levelData[3, 1].bestScore);
			Assert.True(sellario_SceneManager.UpdateLevelScore(50, medal));
			Assert.Equal(80, sm.gameScore);
			Assert.False(sellario_SceneManager.UpdateLevelScore(50, medal));
			Assert.False(sellario_SceneManager.UpdateLevelScore(80, sellario_SceneManagerLevelData.medal_enum.bronze_medal));
			Assert.Equal(50, sm.levelData[3, 1].bestScore);
			Assert.Equal(medal, sm.levelData[3, 1].bestStars);
		}

		[Fact]
		public void ProfileDataSurvivesSaveAndLoad()
		{
			sellario_SceneManager sm = sellario_SceneManager.GetInstance();
			sm.ResetData();
			sm.isNewGame = false;
			sm.levelData = null;
			sm.gameMoney = 345;
			sm.gamePopulation = 17;
			sm.lastBuindingBuildIndex = 4;
			sm.bonuses["arrow"] = 2;
			sm.bonusCardsDict.Add(3, 1);
			sm.executedStuff.Add("Dialog5", 1);
			sm.SaveData();

			sm.ResetData();
			store.ResetData();
			sm.LoadData();

			Assert.Equal(345, sm.gameMoney);
			Assert.Equal(17, sm.gamePopulation);
			Assert.Equal(4, sm.lastBuindingBuildIndex);
			Assert.Equal(2, sm.bonuses["arrow"]);
			Assert.Equal(1, sm.bonusCardsDict[3]);
			Assert.True(sm.executedStuff.ContainsKey("Dialog5"));
		}
	}
}
