/*
 * Coin pack sold in the game store. It keeps the counts and display flags read from the store XML,
 * and when given it credits gold and possibly bonus silver to the player's stats. The payout is
 * decided at Give time by two singleton controllers, the discount controller and the bank bonus
 * controller, so the same pack can pay out differently from one call to the next.
 */
using UnityEngine;
using Veltafen.DataResources;

public class CoinsStoreItem : GameStoreItem {

	int baseCount;
	int addition;
	string storeId;
	MoneyPackType packType;
	bool bestChoice;
	bool mostPopular;
	/// <summary>
	/// Stored as an int; IsStock treats any non-zero value as in stock.
	/// </summary>
	int isStock;
	int stockFactor;

	public CoinsStoreItem(string id, string storeId, int baseCount, int addition,int realPrice, MoneyPackType pType, bool bc, bool mp, int is_stock, int stock_factor) : base(id,GameStoreItemType.coins,storeId,realPrice) {
		this.baseCount = baseCount;
		this.addition = addition;
		this.packType = pType;
		this.bestChoice = bc;
		this.mostPopular = mp;
		this.isStock = is_stock;
		this.stockFactor = stock_factor;
	}

	public int GetBaseCount() {
		return this.baseCount;
	}

	public int GetAddition() {
		return this.addition;
	}

	/// <summary>
	/// For example, 100 base plus 20 addition gives a total of 120.
	/// </summary>
	public int GetTotalCount() {
		return this.baseCount + this.addition;
	}

	public MoneyPackType GetPackType() {
		return this.packType;
	}

	public bool IsBestChoice() {
		return this.bestChoice;
	}

	public bool IsMostPopular() {
		return this.mostPopular;
	}

	public bool IsStock() {
		return isStock != 0;
	}

	public int GetStockFactor() {
		return stockFactor;
	}

	public override void Give ()
	{
		int silverToReward = 0;
		
		// While a discount is valid, every pack except mini pays double, so a total of 120 credits
		// 240 gold. Mini packs, and all packs without a discount, credit the plain total.
		if (Singleton<DiscountController>.GetSingleton(false).DiscountIsValid() && this.GetPackType()!= MoneyPackType.mini) {
			silverToReward = GetTotalCount () * 2;
			Debug.Log("Bank Product View : On Buy Button : Give UnityPlayer Gold + Bonus (" +silverToReward +")");
			Game.GetPlayerStats ().AddGold (silverToReward, false);
		} else {
			silverToReward = GetTotalCount ();
			Debug.Log("Bank Product View : On Buy Button : Give UnityPlayer Gold Without Bonus (" +silverToReward +")");
			Game.GetPlayerStats ().AddGold (silverToReward, false);
		}

     
        // Silver is added on top of the gold only for large (3000), verylarge (3500) and giant
        // (4000) packs, and only while the bank bonus is valid. Every other pack type gets gold
        // alone.
        if (this.GetPackType() == MoneyPackType.large ||
			this.GetPackType() == MoneyPackType.verylarge) {

			if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid()) {
				if(this.GetPackType() == MoneyPackType.large)
					Game.GetPlayerStats ().AddSilver (3000, false);

				if(this.GetPackType() == MoneyPackType.verylarge)
					Game.GetPlayerStats ().AddSilver (3500, false);
			}

		} else if (this.GetPackType() == MoneyPackType.giant) {

			if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid()) {
				Game.GetPlayerStats ().AddSilver (4000, false);
			}

		}
	}
}
