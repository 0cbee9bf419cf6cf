/*
 * Runs the shop. OpenShop shows the gold total and has each ShopItemInfo pick which of its labels
 * to show. AddItem checks a purchase in turn against permanent ownership, gold, the combined joker
 * and wild-card limit and the per-item limit. It then either adds an entry to the scene manager's
 * bonusCardsDict or raises a bonuses counter, takes the price, saves and reopens the shop to
 * refresh the labels. A gold shortfall opens a box offering a match-3 game; a reached limit opens
 * a too-many-cards box.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using IxneLor;
using EazyTools.SoundManager;

/// <summary>
/// One shop entry set in the inspector; itemName is both the bonuses key and the match for
/// AddItem's itemKey.
/// </summary>
[System.Serializable]
public class ShopItemInfo
{
	public string itemName;
	public int itemPrice;
	public bool isPermanent;
	public GameObject purchasedLabel;
	public GameObject noMoneyLabel;
	public GameObject canBuyLabel;
	public GameObject canPlayMatch3Button;
	public GameObject itemsNumberLabel;
	public Vector3 particlePosition = new Vector3(0, 0, -50);

	/// <summary>
	/// Hidden from the inspector; AddItem copies the manager's limit into it before each purchase.
	/// </summary>
	[HideInInspector]
	public int tooManyWCAndJokersNumber = 10;

	/// <summary>
	/// Clears all four state labels, fills the owned count, then shows one of three states:
	/// purchased, no money together with the match-3 button, or can buy.
	/// </summary>
	public void SetShopElemet()
	{
		sellario_SceneManager sceneMrg = sellario_SceneManager.GetInstance();
		purchasedLabel.SetActive(false);
		noMoneyLabel.SetActive(false);
		canBuyLabel.SetActive(false);
		canPlayMatch3Button.SetActive(false);

		if(itemsNumberLabel != null)
		{
			itemsNumberLabel.SetActive(true);

			Text numberText = itemsNumberLabel.GetComponent<Text>();

			if(numberText != null)
			{
				// Jokers and wild cards share bonusCardsDict: value 1 marks a joker, and every
				// other entry counts as a wild card. Example: {0:1, 5:0, 7:0} shows 1 joker and 2
				// wild cards.
				if(itemName == Defines.bonusJockerName || itemName == Defines.bonusWildCardName)
				{
					int jokerCount = 0;
					if(sceneMrg.bonusCardsDict != null)
					{
						foreach(KeyValuePair<int, int> kvp in sceneMrg.bonusCardsDict)
						{
							if(kvp.Value == 1)
							{
								jokerCount ++;
							}
						}	
					}

					if(itemName == Defines.bonusJockerName)
					{
						numberText.text = sellario_QuickLocalization.GetText("ShopNumber") + jokerCount.ToString();	
					}
					else
					{
						numberText.text = sellario_QuickLocalization.GetText("ShopNumber") + (sceneMrg.bonusCardsDict.Count - jokerCount).ToString();	
					}
				}
				else
				{
					numberText.text = sellario_QuickLocalization.GetText("ShopNumber") + sceneMrg.bonuses[itemName].ToString();
				}
			}
		}

		Debug.Log(itemName);

		// A permanent item already owned shows only the purchased label; other items keep showing
		// their price state however many are owned.
		if(sceneMrg.bonuses.ContainsKey(itemName) && sceneMrg.bonuses[itemName] > 0 && this.isPermanent)
		{
			purchasedLabel.SetActive(true);
		}
		else
		{
			if(itemPrice > sceneMrg.gameMoney)
			{
				noMoneyLabel.SetActive(true);
				canPlayMatch3Button.SetActive(true);
			}
			else
			{
				canBuyLabel.SetActive(true);
			}
		}
	}
}

public class ShopManager : MonoBehaviour
{
	[SerializeField]
	private ShopItemInfo[] shopItemsInfo; 
	[SerializeField]
	private GameObject goldLabel;
	[SerializeField]
	private AudioSource buySound;
	[SerializeField]
	private AudioSource toManySound;
	[SerializeField]
	private GameObject buyParticle;
	[SerializeField]
	[Tooltip("Will display the play match 3 messagebox if money is less than this")]
	private int lowMoney = 25;

	[Tooltip("Maximum number of cards that a player can have. After the number is reached, it can't buy them fro the shop, only obtain them in game.")]
	[SerializeField]
	private int maxShopElementBuyNumber = 9;
	[Tooltip("Maximum number of wild cards and jokers (wild cards + jokers must not be grater than this).")]
	[SerializeField]
	private int tooManyWCAndJokersNumber = 10;
	[SerializeField]
	[Tooltip("The buy particle playing position when it's playing.")]
	private Vector3 buyParticlePlayPos = new Vector3(6, -4, -50);
	[SerializeField]
	private string buyParticleParentCanvasName = "Canvas";

	private void DisplayGold()
	{
		Text goldText = goldLabel.GetComponent<Text>();

		if(goldText == null)
		{
			Debug.LogError("Can't find Text object for gold label.");
			return;
		}

		sellario_SceneManager sceneMrg = sellario_SceneManager.GetInstance();

		// {0:N0} adds group separators and drops decimals, so 12345 becomes 12,345 in an English
		// culture.
		goldText.text = string.Format("{0:N0}", sceneMrg.gameMoney);
	}

	/// <summary>
	/// The match-3 offer appears only when the caller asks for it and gold is below lowMoney;
	/// AddItem calls this with the default false.
	/// </summary>
	public void OpenShop(bool bDisplayMatch3SELLARIO = false)
	{
		DisplayGold();

		sellario_SceneManager sceneMrg = sellario_SceneManager.GetInstance();

		for(int i =0; i < shopItemsInfo.Length; i++)
		{
			shopItemsInfo[i].SetShopElemet();
		}

		if(sceneMrg.gameMoney < lowMoney)
		{
			if(bDisplayMatch3SELLARIO == true)
			{
				PlayMatch3Messagebox();	
			}
		}
	}

	/// <summary>
	/// Each failed check returns before any money is taken: a permanent item already owned
	/// (silently), not enough gold (match-3 offer), the joker and wild-card total at its limit,
	/// then the per-item count at maxShopElementBuyNumber.
	/// </summary>
	public void AddItem(string itemKey)
	{
		sellario_SceneManager sceneMrg = sellario_SceneManager.GetInstance();

		ShopItemInfo item = GetItemForKey(itemKey);

		item.tooManyWCAndJokersNumber = tooManyWCAndJokersNumber;

		if(sceneMrg.bonuses.ContainsKey(itemKey) == true && sceneMrg.bonuses[itemKey] > 0 && item.isPermanent == true)
		{
			return;
		}

		if(item.itemPrice > sceneMrg.gameMoney)
		{
			PlayMatch3Messagebox();
			return;
		}

		if(item.itemName == Defines.bonusJockerName || item.itemName == Defines.bonusWildCardName)
		{
			// Jokers and wild cards are counted together. Example: with the default 10, holding 4
			// jokers and 6 wild cards blocks both.
			if(sceneMrg.bonusCardsDict.Count >= tooManyWCAndJokersNumber)
			{
				TooManyItemsMessagebox();
				SoundManager.PlayUISound(toManySound.clip, sellario_QuickOptions.GetInstance().soundVolume);
				return;	
			}
		}	

		sceneMrg.isNewGame = false;
		sceneMrg.SaveData();
		sceneMrg.LoadData();

		if(sceneMrg.bonuses.ContainsKey(itemKey) == true && sceneMrg.bonuses[itemKey] >= maxShopElementBuyNumber)
		{
			TooManyItemsMessagebox();
			SoundManager.PlayUISound(toManySound.clip, sellario_QuickOptions.GetInstance().soundVolume);
			return;
		}

		if(item.itemName == Defines.bonusJockerName || item.itemName == Defines.bonusWildCardName)
		{
			if(item.itemName == Defines.bonusWildCardName)
			{
				int rndBonusCardId = 0;
				do
				{
					// Random.Range with ints excludes the maximum, so ids run from 0 to 12; the
					// loop retries until it finds an unused id. Wild cards are stored with value
					// 0.
					rndBonusCardId = Random.Range(0, 13);
				}
				while(sceneMrg.bonusCardsDict.ContainsKey(rndBonusCardId));
				sceneMrg.bonusCardsDict.Add(rndBonusCardId, 0);
			}
			else
			{
				// Jokers take the lowest free non-negative id with value 1. Example: ids 0, 1 and
				// 3 in use give id 2.
				int goodJokerId = 0;
				while(sceneMrg.bonusCardsDict.ContainsKey(goodJokerId))
				{
					goodJokerId ++;
				}
				sceneMrg.bonusCardsDict.Add(goodJokerId, 1);
			}
		}
		else
		{
			sceneMrg.bonuses[itemKey]++;
		}

		SoundManager.PlayUISound(buySound.clip, sellario_QuickOptions.GetInstance().soundVolume);
		GameObject buyParticleLocal = Instantiate(buyParticle, buyParticlePlayPos, Quaternion.identity);
		buyParticleLocal.transform.parent = GameObject.Find(buyParticleParentCanvasName).transform;

		if(item != null)
		{
			sceneMrg.gameMoney -= item.itemPrice;
		}
		else
		{
			Debug.LogError("Can't find shop item info element " + itemKey);
		}

		// Saves after the price is taken, then reopens the shop so labels and counts show the
		// purchase.
		sceneMrg.SaveData();

		OpenShop();
	}

	/// <summary>
	/// Linear search by itemName: the first match wins, and a missing key logs a warning and
	/// returns null.
	/// </summary>
	private ShopItemInfo GetItemForKey(string key)
	{
		for(int i =0; i < this.shopItemsInfo.Length; i++)
		{
			if(key == this.shopItemsInfo[i].itemName)
			{
				return this.shopItemsInfo[i];
			}
		}

		Debug.LogWarning("Couldn't find item for key: " + key);

		return null;
	}

	/// <summary>
	/// A single OK button, placed in the second button slot, closes the box.
	/// </summary>
	private void TooManyItemsMessagebox()
	{
		sellario_MessageBox quickMessageBoxMrg = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();

		sellario_MSBoxData toManyItemsData = new sellario_MSBoxData();
	 	toManyItemsData.title = sellario_QuickLocalization.GetText("ToManyCards");
		toManyItemsData.message = sellario_QuickLocalization.GetText("ToManyCardsMessage");

		toManyItemsData.button2Details = new sellario_MSBoxButton();
		toManyItemsData.button2Details.buttonTitle = sellario_QuickLocalization.GetText("Ok");
		toManyItemsData.button2Details.buttonAction = quickMessageBoxMrg.ClosePanel;

		quickMessageBoxMrg.DisplayMSBox(toManyItemsData); //For this to work, you have to turn on "Display MessageBox" from "sellario_MessageBox" script 
	}

	/// <summary>
	/// Yes starts match-3 through PlayMatch3; No closes the box.
	/// </summary>
	private void PlayMatch3Messagebox()
	{
		sellario_MessageBox quickMessageBoxMrg = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
		sellario_MSBoxData myData = new sellario_MSBoxData();

		myData.title = sellario_QuickLocalization.GetText("PlayMatch3Title");
		myData.message = sellario_QuickLocalization.GetText("PlayMatch3Text");

		myData.button1Details = new sellario_MSBoxButton();
		myData.button1Details.buttonTitle = sellario_QuickLocalization.GetText("Yes");
		myData.button1Details.buttonAction = this.PlayMatch3;

		myData.button3Details = new sellario_MSBoxButton();
		myData.button3Details.buttonTitle = sellario_QuickLocalization.GetText("No");
		myData.button3Details.buttonAction = quickMessageBoxMrg.ClosePanel;

		quickMessageBoxMrg.DisplayMSBox(myData); //For this to work, you have to turn on "Display MessageBox" from "sellario_MessageBox" script 
	}

	private void PlayMatch3()
	{
		sellario_UIManager sceneUIMgr = FindObjectOfType<sellario_UIManager>();

		if(sceneUIMgr == null)
		{
			Debug.LogError("Can't find the UI manager!");
			return;
		}

		// The scene manager is told the shop was the last scene before the match-3 game starts.
		sellario_Singleton<sellario_SceneManager>.GetInstance().isShopLastScene = true;

		sceneUIMgr.PlayMatch3Action(false);
	}
}
