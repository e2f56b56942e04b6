/*
 * Persistent singleton that holds the store catalogue and carries out purchases. Awake keeps the
 * first instance across scene loads and starts a coroutine that waits for the game controller to
 * finish initialising. The coroutine then reads the XML catalogue and appends three randomly
 * chosen collection items. Until then the list is null, so lookups and GetProducts need the
 * coroutine to have finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Veltafen.DataResources;
 
public class GameStoreManager : Singleton<GameStoreManager> {

    /// <summary>
    /// Static, so the flag outlives the duplicates that Awake destroys and marks that one instance
    /// has already been kept.
    /// </summary>
    private static bool started = false;
		
    void Awake () {
        if (!started) {
            started = true;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(cor_Init());
        } 
		else {
            Destroy(gameObject);
            return;
        }
    }

	private List<GameStoreItem> dataList;

    private System.Collections.IEnumerator cor_Init() {
		while (!Singleton<GameController>.GetSingleton(false).GameInitialized) {
			// Polls every 0.2 seconds rather than every frame.
			yield return new WaitForSeconds(0.2f);
		}

        dataList = (new XmlGameStoreDataReader()).Read("Data/store/game_store_items");

       GenerateCollectionPurchares();
    }

    private void GenerateCollectionPurchares() {
        // Integer Random.Range excludes its upper bound, so the ids fall in CE0010–CE0034,
        // CE0036–CE0059 and CE0061–CE0079, priced 2000, 3500 and 5000.
        int index = UnityEngine.Random.Range(10, 35);
        dataList.Add(new CollectionStoreItem("Item_1","CE00"+ index,2000));

        index = UnityEngine.Random.Range(36, 60);
        dataList.Add(new CollectionStoreItem("Item_2","CE00"+ index,3500));

        index = UnityEngine.Random.Range(61, 80);
        dataList.Add(new CollectionStoreItem("Item_3","CE00"+ index,5000));
    }

    public GameStoreItem GetDataById(string id) {

        // Linear scan that returns the first item with a matching id, or null.
        foreach (GameStoreItem item in dataList) {

            if (item.getID () == id)
                return item;
        }

        return null;
    }

    public List<GameStoreItem> GetProducts() {
        return dataList;
    }

    public GameStoreItem GetProductDataWithStoreId(string storeId) {
        foreach (GameStoreItem item in dataList) {
            if (item.GetStoreId() == storeId)
                return item;
        }

        return null;
    }

    public void PurchaseItem(GameStoreItem data){

        // The first-purchase food bonus is granted and reset before the silver check below,
        // whatever that check decides.
        if(Singleton<FirstPurchaseBonusController>.GetSingleton(false).FirstPurchaseBonusIsValid()){
            Game.GetInventoryManager ().GetFoodManager ().AddItem ("F0002", 7);
            Game.GetInventoryManager ().GetFoodManager ().AddItem ("F0003", 3);
            Singleton<FirstPurchaseBonusController>.GetSingleton(false).ResetFirstPurchaseBonus();
        }


		// With the local bank enabled, the price is paid in silver. The item is given, then the
		// price is subtracted and truncated to int, so 5000 silver and a price of 3500 leave 1500.
		// A price above the player's silver gives and charges nothing.
		if (CrSettings.EnableLocalBank) {

			int cPlayerSilver = Game.GetPlayerStats ().GetSilver ();

			if (data.GetRealPrice () <= cPlayerSilver) {
				data.Give ();
				Game.GetPlayerStats ().SetSilver ((int)(cPlayerSilver - data.GetRealPrice ()));

				// The bank's coin display is refreshed only when a Bank singleton is returned; it
				// is cast to LocalBank.
				if (Singleton<Bank>.GetSingleton(false)) {
					(Singleton<Bank>.GetSingleton(false) as LocalBank).RefreshCoins();
				}
			}

		} else {
			Debug.Log ("Realisation In - App Purchaces");
		}
		

		// Save runs on every path, including when nothing was bought.
		Game.Save();
	}
}
