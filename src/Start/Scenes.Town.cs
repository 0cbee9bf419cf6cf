// The town: TownLevel and the level selector's "LevelButton" prefab.
using System.Collections.Generic;
using BeautifyEffect;
using IxneLor;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Start
{
	public static partial class Scenes
	{
		// A level selector button: its label first (the level's name goes on the first Text), the stars (a star glyph
		// each), the best score.
		static GameObject LevelButtonPrefab()
		{
			GameObject go = Build.Obj("LevelButton");
			go.AddComponent<Image>().sprite = Build.Blank();
			go.AddComponent<Button>();
			// The level's name goes on this label only because it is the first Text added:
			// sellario_UtilsUI.SetTextForGivenSelectable writes to the first Text found among the
			// children, so adding a star label before it would put the name on that star.
			Build.Label("Text", go);
			Build.Label("FullStar1", go, "*");
			Build.Label("FullStar2", go, "*");
			Build.Label("FullStar3", go, "*");
			// The score label sits under a Background image, so it is a grandchild of the button
			// rather than a direct child like the stars.
			Build.Label("Score", Build.Img("Background", go).gameObject);
			return go;
		}

		// The smoke puff's particles: as a particle prefab in Unity, each copy removes itself when its life ends.
		class PuffLife : MonoBehaviour
		{
			void Start()
			{
				// Counted from the copy's own Start, so each puff lasts four seconds. The template
				// under the hidden Templates holder is not active in the hierarchy, so its Start
				// does not run and it is not removed.
				Destroy(gameObject, 4f);
			}
		}

		// A thing of the town's scenery: a Text stands for what the player sees of it (a key of the texts, or the words).
		static GameObject Prop(string name, GameObject parent, bool active, string text)
		{
			Text t = Build.Label(name, parent, text);
			// Only texts ending in "Title" become localized keys: "Building3Title" gets a
			// sellario_TextLocalizer, while "ruin", "house" or "Pig" stay as plain words.
			if (text.EndsWith("Title"))
				t.gameObject.AddComponent<sellario_TextLocalizer>().key = text;
			t.gameObject.SetActive(active);
			return t.gameObject;
		}

		// An object with a legacy Animation holding the named clips.
		static Animation TownAnim(string name, GameObject parent, bool active, params string[] clips)
		{
			// The Animation goes on the Text's object, and the name doubles as the shown text, so
			// a clip name never reaches the label.
			Animation a = Prop(name, parent, active, name).AddComponent<Animation>();
			foreach (string clip in clips)
				a.AddClip(clip);
			return a;
		}

		/// <summary>
		/// Builds the town in dependency order: the camera, the level selector, the managers, the
		/// HUD, the buildings, the shop, the dialogs, the scenery, and last the fields that tie the
		/// managers to all of these objects.
		/// </summary>
		static void TownLevel()
		{
			GameObject cam = Build.Obj("RTS_Camera_Game");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(200f, 60f, 200f);
			Camera camera = cam.AddComponent<Camera>();
			RTS_Cam.RTS_Camera rts = cam.AddComponent<RTS_Cam.RTS_Camera>();
			cam.AddComponent<Beautify>();
			cam.AddComponent<Antialiasing>();

			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			// Clone sources (prefab assets in the editor): active themselves, under a hidden holder.
			GameObject templates = Build.Obj("Templates", null, false);

			// The level selector first: its Start loads the saved levels before the town reads them.
			GameObject levelMenu = Build.Obj("LevelSelectorMenu", canvas, false);
			GameObject levels = Build.Obj("Levels", levelMenu);
			GameObject selectorGO = Build.Obj("sellario_LevelSelector", canvas);
			sellario_LevelSelector selector = selectorGO.AddComponent<sellario_LevelSelector>();
			selectorGO.GetComponent<AudioSource>().clip = new AudioClip { name = "LevelClick" };
			// 100 slots, one for each level: 10 pages × 5 columns × 2 rows, as set just below.
			// Each slot gets its own sellario_LevelButton, so none is left null.
			selector.levelButtons = new sellario_LevelButton[100];
			for (int i = 0; i < selector.levelButtons.Length; i++)
				selector.levelButtons[i] = new sellario_LevelButton();
			Build.Set(selector, "lsParent", levels);
			Build.Set(selector, "numberOfPages", 10);
			Build.Set(selector, "levelsColumnsNumber", 5);
			Build.Set(selector, "levelsRowsNumber", 2);
			Build.Set(selector, "buttonSceneName", "Game");
			Build.Set(selector, "isOneGameLevel", true);

			GameObject uiGO = Build.Obj("sellario_UIManager", canvas);
			sellario_UIManager ui = uiGO.AddComponent<sellario_UIManager>();
			GameObject townGO = Build.Obj("TownManager");
			TownManager town = townGO.AddComponent<TownManager>();
			GameObject buildGO = Build.Obj("BuildingManager");
			BuildingManager buildings = buildGO.AddComponent<BuildingManager>();
			GameObject shopGO = Build.Obj("ShopManager", canvas);
			ShopManager shop = shopGO.AddComponent<ShopManager>();
			Build.Music("TownTheme1", "TownTheme2");

			// The HUD and the buttons on top.
			GameObject top = Build.Obj("TopElements", canvas);
			// Each HUD word gives a localized caption and a value Text. For "Gold" these are
			// GoldLabel (key "Gold") and GoldText, which is wired to the town's "goldText" field
			// through ToLower.
			foreach (string hud in new[] { "Gold", "Score", "Population" })
			{
				Build.Label(hud + "Label", top, "", hud);
				Build.Set(town, hud.ToLower() + "Text", Build.Label(hud + "Text", top));
			}
			GameObject shopPanel = Build.Obj("ShopPanel", canvas, false);
			GameObject pauseMenu = Build.Obj("PauseMenu", canvas, false);
			// Opens the shop panel and blocks the other buttons. The shop's CloseButton hides the
			// panel and unblocks them again.
			Button shopButton = Build.KeyBtn("ShopButton", top, "Shop", () => { ui.ShowMenu(shopPanel); shop.OpenShop(true); ui.blockButtons(); });
			Button menuButton = Build.KeyBtn("PauseButton", top, "Pause", () => ui.ShowMenu(false));

			// The bottom: the play buttons and the four build slots.
			GameObject bottom = Build.Obj("BottomElements", canvas);
			// The label "Level" is only a start value:
			// sellario_SolitaireUtils.ShowCurrentPlayButton rewrites this button's first Text as
			// the localized "Level" plus the level's number.
			Button play = Build.Btn("PlaySolitaireButton", bottom, "Level", () => { ui.ShowMenu(levelMenu); ui.ReloadLevelSelector(); ui.blockButtons(); });
			// Both match-3 buttons call the same handler. ShowCurrentPlayButton swaps this one
			// with the solitaire button when the extra level is due.
			Button playMatch3 = Build.KeyBtn("PlayMatch3Button", bottom, "PlayMatch3", ui.playMatchThreeButton);
			Button forcedMatch3 = Build.KeyBtn("ForcedPlayMatch3Button", bottom, "PlayMatch3", ui.playMatchThreeButton);
			var slots = new BuildingButton[4];
			var slotObjects = new GameObject[4];
			// Each slot holds an Image, a Button and Title and Price labels, which are bundled
			// into a BuildingButton for BuildingManager's "displayButtons".
			for (int i = 0; i < 4; i++)
			{
				GameObject slot = Build.Obj("BuildSlot" + i, bottom);
				slots[i] = new BuildingButton { image = slot.AddComponent<Image>(), button = slot.AddComponent<Button>(), title = Build.Label("Title", slot), price = Build.Label("Price", slot) };
				slotObjects[i] = slot;
			}
			// Only the first slot gets an Animator and a click listener. The same button is also
			// handed to the UI manager as building1Button.
			slotObjects[0].AddComponent<Animator>();
			slots[0].button.onClick.AddListener(buildings.BuildingButtonAction);

			// The building's info panel (shown on hover: showDescription, hidden by a tap or HideDescription).
			GameObject info = Build.Obj("InfoPanel", canvas);
			info.AddComponent<Image>();
			Button infoButton = info.AddComponent<Button>();
			// A tap anywhere on the panel closes the description.
			infoButton.onClick.AddListener(buildings.HideDescription);
			var infoPanel = new InfoPanel
			{
				button = infoButton,
				title = Build.Label("Title", info),
				description = Build.Label("Description", info),
				price = Build.Label("Price", info),
				populationTitle = Build.Label("Population", info),
				noGoldTitle = Build.Label("NoGold", info),
				noPopulationTitle = Build.Label("NoPopulation", info),
				image = Build.Img("Image", info),
			};

			// The twelve buildings, built in this order: ruins standing, the built ones and their workers hidden.
			var buildingInfos = new BuildingButtonInfo[12];
			GameObject sites = Build.Obj("Buildings");
			// Building i+1 costs 100 + 50·i gold and needs 2 + i people. For example, Building12
			// (i = 11) costs 650, needs 13 people and has its camera at (250, 30, 245).
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				GameObject site = Build.Obj("Building" + (i + 1), sites);
				buildingInfos[i] = new BuildingButtonInfo
				{
					butTitle = "Building" + (i + 1) + "Title",
					butDescription = "Building" + (i + 1) + "Description",
					butPrice = 100 + 50 * i,
					requiredPopulation = 2 + i,
					butImage = Build.Blank(),
					butImageGray = Build.Blank(),
					ruinedBuildingGO = Prop("Ruin", site, true, "ruin"),
					buildingGO = Prop("Built", site, false, "Building" + (i + 1) + "Title"),
					playObjects = Prop("Workers", site, false, "workers"),
					buildingCameraPosition = new Vector3(140f + 10f * i, 30f, 300f - 5f * i),
				};
			}
			buildings.buildingButtons = buildingInfos;
			Build.Set(buildings, "displayButtons", slots);
			Build.Set(buildings, "infoPanel", infoPanel);
			Build.Set(buildings, "gameCamera", camera);
			Build.Set(buildings, "townMrg", town);

			// The level selector menu: the page, its locked text, the navigation.
			Text pageText = Build.Label("PageText", levelMenu);
			Text allLocked = Build.Label("AllLocked", levelMenu);
			GameObject next = Build.KeyBtn("NextButton", levelMenu, "Next", ui.NextPage).gameObject;
			GameObject prev = Build.KeyBtn("PrevButton", levelMenu, "Back", ui.PrevPage).gameObject;
			// Undoes what the play button did: hides the menu and unblocks the buttons.
			Build.Btn("CloseButton", levelMenu, "X", () => { ui.HideMenu(levelMenu); ui.unblockButtons(); });

			// The town's pause menu.
			Build.Label("Title", pauseMenu, "", "Pause");
			Build.KeyBtn("ResumeButton", pauseMenu, "Resume", () => ui.HideMenu());
			Build.KeyBtn("MainMenuButton", pauseMenu, "MainMenu", () => ui.ChangeToScene(sellario_UIDefines.levelMainMenuName));

			ui.playSolitaireButton = play;
			ui.playMatch3Button = playMatch3;
			ui.showShopButton = shopButton;
			ui.showMainMenuButton = menuButton;
			ui.building1Button = slots[0].button;
			ui.rtsCameraObject = rts;
			ui.buildingManager = buildings;
			Build.Set(ui, "inGameMenuGO", pauseMenu);
			Build.Set(ui, "pageText", pageText);
			Build.Set(ui, "levelSelAllButtonsDisabled", allLocked);
			Build.Set(ui, "nextButton", next);
			Build.Set(ui, "prevButton", prev);
			// One locked text per page, "LevelPage1Locked" to "LevelPage10Locked", matching the 10
			// pages of the selector.
			var pageKeys = new string[10];
			for (int i = 0; i < pageKeys.Length; i++)
				pageKeys[i] = "LevelPage" + (i + 1) + "Locked";
			Build.Set(ui, "disabledLevelSelectorTexts", pageKeys);
			// The building each page waits for, as one past its index (BuildingManager's generalStoreIndex,
			// TrainStationIndex, SaloonIndex ... HotelIndex).
			Build.Set(ui, "buildingIndexRequirements", new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11 });

			// The shop: an item for each bonus, the jokers and the wild cards.
			string[] itemKeys = { "dynamite", "arrow", "shuffle", "undo", "display_remaining_cards", "10_percent_gold", "double_gold_perfect",
				"multiply_cap_increase_5x", "multiply_begins_at_1.5x", "multiply_at_5th_not_6th", Defines.bonusJockerName, Defines.bonusWildCardName };
			// Indexed in step with itemKeys: both hold 12 entries, so prices[i] is the price of
			// itemKeys[i].
			int[] prices = { 10, 10, 10, 50, 100, 150, 200, 150, 150, 150, 30, 50 };
			Build.Label("Title", shopPanel, "", "Shop");
			Text goldLabel = Build.Label("GoldLabel", shopPanel);
			Build.Btn("CloseButton", shopPanel, "X", () => { ui.HideMenu(shopPanel); ui.unblockButtons(); });
			var items = new ShopItemInfo[itemKeys.Length];
			for (int i = 0; i < itemKeys.Length; i++)
			{
				// Declared inside the loop body, so each Buy button's lambda captures its own key.
				// Reading itemKeys[i] inside the lambda would instead see i after the loop had
				// ended.
				string key = itemKeys[i];
				GameObject row = Build.Obj("Item_" + key, shopPanel);
				Build.Label("Name", row, "", "ShopItem_" + key);
				Build.Label("Price", row, prices[i].ToString());
				// Indexes 3 to 9, from "undo" through "multiply_at_5th_not_6th", are marked
				// permanent. Indexes 0 to 2 and the joker and wild card (10 and 11) are not.
				items[i] = new ShopItemInfo
				{
					itemName = key,
					itemPrice = prices[i],
					// The tools and jokers are spent in the levels; the rest is bought once.
					isPermanent = i >= 3 && i < 10,
					purchasedLabel = Build.Label("Purchased", row, "", "ShopOwned").gameObject,
					noMoneyLabel = Build.Label("NoMoney", row, "", "ShopNoMoney").gameObject,
					canBuyLabel = Build.Label("CanBuy", row, "", "ShopCanBuy").gameObject,
					canPlayMatch3Button = Build.KeyBtn("PlayMatch3", row, "PlayMatch3", () => ui.PlayMatch3Action(false)).gameObject,
					itemsNumberLabel = Build.Label("Count", row).gameObject,
				};
				Build.KeyBtn("Buy", row, "ShopBuy", () => shop.AddItem(key));
			}
			Build.Set(shop, "shopItemsInfo", items);
			Build.Set(shop, "goldLabel", goldLabel.gameObject);
			Build.Set(shop, "buySound", Build.Audio("BuySound", shopGO, "Buy"));
			Build.Set(shop, "toManySound", Build.Audio("TooManySound", shopGO, "TooMany"));
			// Placed under the hidden Templates holder, so the particle is a clone source and is
			// not shown itself.
			Build.Set(shop, "buyParticle", Build.Obj("BuyParticle", templates));

			// Unlike in the story scenes, the dialogs here also receive the town manager.
			Build.Dialogs(canvas, ui, town);
			Build.Achievements(canvas);
			// The cinema bars, then the message box over everything.
			GameObject topBar = Build.Img("TopBar", canvas, false).gameObject;
			GameObject bottomBar = Build.Img("BottomBar", canvas, false).gameObject;
			PlaceMessageBox(canvas);

			// The train runs along z from its start marker; the reset trigger sends it back.
			GameObject train = Prop("Train", null, true, "train");
			train.tag = Defines.trainTag;
			// The train starts at the station marker (z = 40). The start marker is at z = 0 and
			// the reset trigger at z = 80, all on the line x = 100.
			train.transform.position = new Vector3(100f, 0f, 40f);
			train.AddComponent<MoveTrain>();
			train.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 10f);
			GameObject trainStart = Build.Obj("TrainStartPosition");
			trainStart.transform.position = new Vector3(100f, 0f, 0f);
			GameObject trainStation = Build.Obj("TrainStationPosition");
			trainStation.transform.position = new Vector3(100f, 0f, 40f);
			GameObject reset = Build.Obj("ResetTrain");
			reset.transform.position = new Vector3(100f, 0f, 80f);
			BoxCollider resetBox = reset.AddComponent<BoxCollider>();
			// As a trigger, the 2-unit-deep box at z = 80 lets the 10-unit-long train pass through
			// while ResetTrain gets the trigger events.
			resetBox.isTrigger = true;
			resetBox.size = new Vector3(10f, 10f, 2f);
			Build.Set(reset.AddComponent<ResetTrain>(), "townManager", town);

			// Houses (ruined and built), townsfolk, saloon horses, the pig, the mine smoke, the windmill.
			GameObject houses = Build.Obj("Houses");
			// The 11 ruined houses and the 11 built houses share indexes, so ruinHouse[i] and
			// buildingHouse[i] are the two states of the same house.
			town.ruinHouse = new GameObject[11];
			town.buildingHouse = new GameObject[11];
			for (int i = 0; i < 11; i++)
			{
				town.ruinHouse[i] = Prop("RuinHouse" + i, houses, true, "ruin");
				town.buildingHouse[i] = Prop("House" + i, houses, false, "house");
			}
			GameObject people = Build.Obj("Townsfolk");
			town.human = new GameObject[17];
			for (int i = 0; i < town.human.Length; i++)
				// Those the town never calls stand there from the start.
				town.human[i] = Prop("Human" + i, people, i == 6 || i == 12 || i == 13, "townsman");
			town.saloonHorses = new List<GameObject>();
			for (int i = 0; i < 4; i++)
			{
				// The horses start hidden and are attached to no parent. The town reaches them
				// only through the saloonHorses list.
				Animation horse = TownAnim("SaloonHorse" + i, null, false, "Horse_001_idle", "Horse_001_reaction");
				horse.gameObject.AddComponent<AI_Horse_Saloon>();
				town.saloonHorses.Add(horse.gameObject);
			}
			TownAnim("Pig", null, true, "Pig_001_Idle", "Pig_001_Run").gameObject.AddComponent<AI_Pig_1>();
			// One puff template feeds both the mine's smoke generator and the cinematic smoke.
			GameObject puff = Prop("SmokePuff", templates, true, "smoke");
			puff.AddComponent<PuffLife>();
			GameObject smoke = Build.Obj("MineSmoke");
			smoke.transform.position = new Vector3(145f, 20f, 308f);
			smoke.AddComponent<AI_GenerateSmoke>().particleObject = puff;
			Animation mill = TownAnim("Windmill", null, true, "Windmill_Rotate");
			// Starts the rotation at once. AnimationSpeedSet is given the same clip name and a
			// speed of 0.5.
			mill.Play("Windmill_Rotate");
			AnimationSpeedSet speed = mill.gameObject.AddComponent<AnimationSpeedSet>();
			Build.Set(speed, "animation", mill);
			Build.Set(speed, "animationName", "Windmill_Rotate");
			Build.Set(speed, "animationSpeed", 0.5f);

			// The cinematics' objects and sounds.
			GameObject cinema = Build.Obj("Cinematics");
			GameObject mineSmoke = Prop("CinematicMineSmoke", cinema, false, "smoke cloud");
			mineSmoke.AddComponent<AI_GenerateSmoke>().particleObject = puff;
			Build.Set(town, "cinematicMineSmoke1", mineSmoke);
			Build.Set(town, "cinematicMineExplosion", Build.Audio("MineExplosion", cinema, "MineExplosion"));
			Build.Set(town, "cinematicFarmSfxDemolish", Build.Audio("FarmDemolish", cinema, "Demolish"));
			// Each field name without its "cinematic" prefix becomes the object's name and text.
			// For example, "cinematicFarmWolf" gives a hidden FarmWolf object under Cinematics.
			foreach (string field in new[] { "cinematicFarmWolf", "cinematicFarmSheep1", "cinematicFarmSheep2", "cinematicFarmSheep3", "cinematicStagecoachHorse",
				"cinematicBanditsCart", "cinematicBanditsCamp", "cinematicBandits1", "cinematicBandits2", "cinematicBandits3" })
				Build.Set(town, field, Prop(field.Substring("cinematic".Length), cinema, false, field.Substring("cinematic".Length)));

			// The town manager's remaining wiring.
			town.playSolitaireButton = play;
			// The town manager gets the same button objects as the UI manager, so whatever either
			// one hides or shows applies to the same buttons.
			town.playMatch3Button = playMatch3;
			town.forcedPlayMatch3Button = forcedMatch3;
			town.train = train;
			town.trainStartPosition = trainStart;
			town.trainStationPosition = trainStation;
			Build.Set(town, "shopButton", shopButton);
			Build.Set(town, "uiBuildButtons", slotObjects);
			// The three reward particles start hidden under the canvas.
			Build.Set(town, "score_particle", Build.Obj("ScoreParticle", canvas, false));
			Build.Set(town, "gold_particle", Build.Obj("GoldParticle", canvas, false));
			Build.Set(town, "population_particle", Build.Obj("PopulationParticle", canvas, false));
			Build.Set(town, "uiManager", ui);
			Build.Set(town, "levelSelectorMenu", levelMenu);
			Build.Set(town, "gameCamera", camera);
			Build.Set(town, "topElements", top);
			Build.Set(town, "bottomElements", bottom);
			Build.Set(town, "topBar", topBar);
			Build.Set(town, "bottomBar", bottomBar);
		}
	}
}
