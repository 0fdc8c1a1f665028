using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store with two tabs: gem packs bought through the store's billing, and gold bought with gems.
/// </summary>
public class StorePanel : UIPanel
{
	/// <summary>
	/// Set by GameManager when the store opens; HideStoreButton then also hides the info panel.
	/// </summary>
	[HideInInspector]
	public bool hideInfoOnExit;

	public GameObject gemsTab;
	public GameObject coinsTab;
	public Text messageText;

	// Gem packs, in the order of the product ids below
	public int[] gemPackAmounts = { 50, 150, 500 };
	public Text[] gemPackTexts;

	// Gold packs bought with gems
	public int[] coinPackGemCosts = { 5, 20, 50 };
	public int[] coinPackAmounts = { 250, 1200, 3500 };
	public Text[] coinPackTexts;

	private static readonly string[] GEM_PRODUCT_IDS =
	{
		NinjAwesomeIAP.BAG_OF_GEMS_PRODUCTID,
		NinjAwesomeIAP.BARREL_OF_GEMS_PRODUCTID,
		NinjAwesomeIAP.TREASURE_OF_GEMS_PRODUCTID
	};

	public void ShowGems()
	{
		gemsTab.SetActive(true);
		coinsTab.SetActive(false);
		messageText.text = string.Empty;

		// Prices come from the store; a product it has not answered shows no price.
		for (int i = 0; i < gemPackTexts.Length; i++)
		{
			Prime31.IAPProduct product = NinjAwesomeIAP.GetProduct(GEM_PRODUCT_IDS[i]);
			gemPackTexts[i].text = string.Format(Language.Get("STORE_GEM_PACK"), gemPackAmounts[i], product != null ? product.price : string.Empty);
		}
	}

	public void ShowCoins()
	{
		gemsTab.SetActive(false);
		coinsTab.SetActive(true);
		messageText.text = string.Empty;

		for (int i = 0; i < coinPackTexts.Length; i++)
		{
			coinPackTexts[i].text = string.Format(Language.Get("STORE_COIN_PACK"), coinPackAmounts[i], coinPackGemCosts[i]);
		}
	}

	/// <summary>
	/// pack: 0 bag, 1 barrel, 2 treasure of gems. The player is told whether the purchase went
	/// through.
	/// </summary>
	public void BuyGems(int pack)
	{
		int gemsBefore = PlayerStats.PlayerGems;
		NinjAwesomeIAP.PurchaseGems(GEM_PRODUCT_IDS[pack], gemPackAmounts[pack], delegate()
		{
			if (PlayerStats.PlayerGems > gemsBefore)
			{
				messageText.text = string.Format(Language.Get("STORE_PURCHASE_DONE"), gemPackAmounts[pack]);
			}
			else
			{
				messageText.text = Language.Get("STORE_PURCHASE_FAILED");
			}
		});
	}

	/// <summary>
	/// pack: index into coinPackGemCosts and coinPackAmounts. Too few gems opens the gems tab.
	/// </summary>
	public void BuyCoins(int pack)
	{
		int gemCost = coinPackGemCosts[pack];
		if (PlayerStats.PlayerGems < gemCost)
		{
			ShowGems();
			messageText.text = Language.Get("STORE_NOT_ENOUGH_GEMS");
			return;
		}

		PlayerStats.PlayerGemsIncrement(-gemCost);
		PlayerStats.PlayerGoldIncrement(coinPackAmounts[pack]);
		messageText.text = string.Format(Language.Get("STORE_COINS_BOUGHT"), coinPackAmounts[pack]);
	}

	public override bool BackButtonPressed()
	{
		GameManager.instance.HideStoreButton();
		return true;
	}
}
