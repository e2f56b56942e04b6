/*
 * Dollar-typed money pack in the game store, built from a dollars node of the store XML. On
 * purchase it credits gold to the player's stats. The amount is doubled while a discount is valid,
 * and bank bonus silver is added for the larger packs. Both checks go through singleton
 * controllers at Give time, so the payout depends on their state at the moment of purchase, not
 * when the item was read.
 */
using UnityEngine;
using Veltafen.DataResources;

public class DollarStoreItem :  GameStoreItem {

	int baseCount;
	int addition;
	string storeId;
	MoneyPackType packType;
	bool bestChoice;
	bool mostPopular;
	int isStock;
	int stockFactor;
	/// <summary>
	/// realPrice arrives as an int and is widened to the base class's float price. The storeId
	/// parameter is handed to the base constructor.
	/// </summary>
	public DollarStoreItem(string id, string storeId, int baseCount, int addition,int realPrice, MoneyPackType pType, bool bc, bool mp, int is_stock, int stock_factor) : base(id,GameStoreItemType.dollar,storeId,realPrice) {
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
	/// The total is base plus addition: 50 and 10 give 60.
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
	
	/// <summary>
	/// The raw int from is_stock counts as in stock for any non-zero value.
	/// </summary>
	public bool IsStock() {
		return isStock != 0;
	}

	public int GetStockFactor() {
		return stockFactor;
	}
	
	public override void Give ()
	{
        int silverToReward = 0;

        // The discount doubles the total for every pack type but mini: a total of 60 credits 120
        // gold. Otherwise exactly the total is credited.
        if (Singleton<DiscountController>.GetSingleton(false).DiscountIsValid() && this.GetPackType() != MoneyPackType.mini)
        {
            silverToReward = GetTotalCount() * 2;
            Debug.Log("Bank Product View : On Buy Button : Give UnityPlayer Gold + Bonus (" + silverToReward + ")");
            Game.GetPlayerStats().AddGold(silverToReward, false);
        }
        else {
            silverToReward = GetTotalCount();
            Debug.Log("Bank Product View : On Buy Button : Give UnityPlayer Gold Without Bonus (" + silverToReward + ")");
            Game.GetPlayerStats().AddGold(silverToReward, false);

        }

    

        // Bonus silver is 3000 for large, 3500 for verylarge and 4000 for giant, each only while
        // the bank bonus controller reports valid. Mini and any other type receive none.
        if (this.GetPackType() == MoneyPackType.large ||
            this.GetPackType() == MoneyPackType.verylarge)
        {

            if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid())
            {
                if (this.GetPackType() == MoneyPackType.large)
                    Game.GetPlayerStats().AddSilver(3000, false);

                if (this.GetPackType() == MoneyPackType.verylarge)
                    Game.GetPlayerStats().AddSilver(3500, false);
            }

        }
        else if (this.GetPackType() == MoneyPackType.giant)
        {

            if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid())
            {
                Game.GetPlayerStats().AddSilver(4000, false);
            }

        }
	}
}
