/*
 * Keeps the bank product list it was built with and answers lookups by linear scan: by product id,
 * by store id, or by money type. The id lookups return the first match in list order or null, so
 * entries after the first with the same id are never reached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources {
public class BankProductManager {
    private List<IBankProductData> dataList;

    public BankProductManager(List<IBankProductData> data) {
        this.dataList = data;
    }

    public IBankProductData GetDataById(string id) {
        foreach(IBankProductData product in dataList) {
            if(product.GetId() == id) {
                return product;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a fresh list on each call and keeps list order; a money type with no products gives
    /// an empty list, not null.
    /// </summary>
    public List<IBankProductData> GetProductsOfType(MoneyType type) {
        List<IBankProductData> matchedProducts = new List<IBankProductData>();
        foreach(IBankProductData product in dataList) {
            if(product.GetMoneyType() == type) {
                matchedProducts.Add(product);
                continue;
            }
        }
        return matchedProducts;
    }

    /// <summary>
    /// Returns the manager's own list rather than a copy, so a caller that adds or removes items
    /// changes what every later lookup sees.
    /// </summary>
    public List<IBankProductData> GetProducts() {
        return dataList;
    }

    /// <summary>
    /// Same first-match scan as GetDataById, but it compares GetStoreId; returns null when nothing
    /// matches.
    /// </summary>
    public IBankProductData GetProductDataWithStoreId(string storeId) {
        foreach(IBankProductData product in dataList) {
            if (product.GetStoreId() == storeId) {
                return product;
            }
        }
        return null;
    }
}
}
