/*
 * Stores one purchasable money pack as parsed from a product XML node: a product id and a store
 * id, money type, base amount and bonus addition, price, pack type, two display flags and stock
 * settings. Each field is set once in the constructor and only read back through getters, most of
 * them serving IBaseMoneyProductData and IBankProductData.
 */
namespace Veltafen.DataResources {
public class BankProductData : IBaseMoneyProductData, IBankProductData {
    MoneyType moneyType;
    int baseCount;
    int addition;

    string id;
    string storeId;

    int realPrice;
    MoneyPackType packType;
    bool bestChoice;
    bool mostPopular;

    /// <summary>
    /// Keeps the raw integer from the is_stock attribute; IsStock turns it into a flag.
    /// </summary>
    private int isStock;
    private int stockFactor;

    public BankProductData(string id, string storeId, MoneyType type, int baseCount, int addition, int realPrice, MoneyPackType pType, bool bc, bool mp, int is_stock, int stock_factor) {
        this.id = id;
        this.storeId = storeId;
        this.moneyType = type;
        this.baseCount = baseCount;
        this.addition = addition;

        this.realPrice = realPrice;
        this.packType = pType;
        this.bestChoice = bc;
        this.mostPopular = mp;

        this.isStock = is_stock;
        this.stockFactor = stock_factor;
    }

    #region IBaseMoneyProductData implementation
    public MoneyType GetMoneyType() {
        return this.moneyType;
    }

    public int GetBaseCount() {
        return this.baseCount;
    }

    public int GetAddition() {
        return this.addition;
    }

    /// <summary>
    /// The amount granted is the sum of both parts, e.g. baseCount 100 with addition 20 gives 120.
    /// </summary>
    public int GetTotalCount() {
        return this.baseCount + this.addition;
    }
    #endregion

    #region IBankProductData implementation
    public string GetId() {
        return this.id;
    }

    public string GetStoreId() {
        return this.storeId;
    }

    public int GetRealPrice() {
        return this.realPrice;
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
    #endregion

    /// <summary>
    /// Any nonzero value counts as in stock, so 1 and 2 both give true and only 0 gives false.
    /// </summary>
    public bool IsStock() {
        return this.isStock == 0 ? false : true;
    }

    public int GetStockFactor() {
        return this.stockFactor;
    }
}
}
