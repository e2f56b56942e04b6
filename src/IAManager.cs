/*
 * Handles in-app purchases through BillingService. It initializes the store with its consumable
 * ids, then records what is being bought in one of two fields: a bank money product or an offer
 * pack. Each purchase request shows a wait plank. When the store reports a completed purchase,
 * AddItemsToPlayerById grants the matching items or currency, saves the game and clears both
 * fields. A static flag keeps a single instance alive across scene loads, and store events are
 * subscribed in OnEnable and removed in OnDisable.
 */
using Veltafen.DataResources;
using UnityEngine;

//Костыль для отделения покупки оффера и продукта, можно сделать нормальное наследование =)
public class IAManager : Singleton<IAManager> 
{
	#region Fields

	/// <summary>
	/// Pending purchases. Each PurchaseProduct overload sets one of these fields.
	/// AddItemsToPlayerById and queryInventoryFailedEvent clear both of them.
	/// </summary>
	private IBankProductData currentProduct;
	private OfferPack currentOffer;
	/// <summary>
	/// Holds the last currency amount granted for a product, including any discount doubling. It is
	/// used in the log messages.
	/// </summary>
	private int totalCount;

	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Static, so it outlives the first instance. Any later copy created by a scene load is
	/// destroyed in Awake.
	/// </summary>
	static bool initialized = false;
	void Awake()
	{
		if (!initialized)
		{
			initialized = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
	}
	
	private void Start ()
	{
        Debug.Log("IAManager : Start : IAManager is started");
		string base64PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// These lowercase ids are the consumables passed to BillingService.Init. PurchaseProduct
		// lowercases each store id before sending it, so both sides use the same form.
		string[] consumableProducts = {
            "bp001", "bp002", "bp003", "bp004", "bp006", "bp007", "bp008", "bp009", "bp010", "bp012",
            "bpack01", "bpack02", "bpack03",
            "pack01", "pack02", "pack03", "pack04"};
		BillingService.Init(base64PublicKey, consumableProducts);
	}

	/// <summary>
	/// Records the pending product, shows the wait plank and asks the store for it. Items are
	/// granted by AddItemsToPlayerById once the store answers paid.
	/// </summary>
	public void PurchaseProduct(IBankProductData product)
	{
		Debug.Log("IAManager : PurchaseProduct : IAManager trying to purchase product : " + product.GetStoreId().ToLower());
		currentProduct = product;
		Debug.Log("IAManager : PurchaseProduct : IAManager trying to purchase product : " + currentProduct.GetStoreId());
		CreateWaitPlank();
		BillingService.PurchaseProduct(product.GetStoreId().ToLower());
	}

	/// <summary>
	/// This overload is the offer-pack counterpart of the one above. It records the offer in
	/// currentOffer and sends its lowercased app store id.
	/// </summary>
	public void PurchaseProduct(OfferPack product)
	{
		Debug.Log("IAManager : PurchaseProduct : IAManager trying to purchase product : " + product.GetAppStoreId().ToLower());
		currentOffer = product;
		Debug.Log("IAManager : PurchaseProduct : IAManager trying to purchase product : " + currentOffer.GetAppStoreId());
		CreateWaitPlank();
		BillingService.PurchaseProduct(product.GetAppStoreId().ToLower());
	}

	#endregion

	#region setters & getters

	/// <summary>
	/// Grants whatever is pending. Both fields are checked independently, so if both an offer and a
	/// product are recorded, both are granted. The game is then saved and both fields are cleared.
	/// </summary>
	private void AddItemsToPlayerById ()
	{
		// The plank is removed first, so it closes even when no branch below matches.
		DestroyWaitPlank();
		Debug.Log("IAManager : PurchaseProduct : AddItemsToPlayerById");
		if (currentOffer != null)
		{
			// Offer ids are compared exactly against uppercase literals. An id that matches none
			// of them grants nothing, but the game is still saved and the fields are cleared.
			if (currentOffer.GetAppStoreId() == "BPACK01")
			{
				Debug.Log("BPACK01");
				Game.GetInventoryManager().GetToolManager().AddItem("T001", 12);
				Game.GetInventoryManager().GetFoodManager().AddItem("F0002", 4);
				Game.GetInventoryManager().GetToolManager().AddItem("T003", 3);
			}
			else if (currentOffer.GetAppStoreId() == "BPACK02")
			{
				Debug.Log("BPACK02");
				Game.GetInventoryManager().GetToolManager().AddItem("T002", 5);
				Game.GetInventoryManager().GetFoodManager().AddItem("F0003", 3);
				Game.GetInventoryManager().GetBonusManager().AddItem("BON009", 1);
			}
			else if (currentOffer.GetAppStoreId() == "BPACK03")
			{
				Debug.Log("BPACK03");
				Game.GetInventoryManager().GetToolManager().AddItem("T002", 10);
				Game.GetInventoryManager().GetFoodManager().AddItem("F0004", 8);
				Game.GetInventoryManager().GetBonusManager().AddItem("BON008", 1);
			}
			else if (currentOffer.GetAppStoreId() == "PACK01")
			{
				Debug.Log("PACK01");
				Game.GetInventoryManager().GetToolManager().AddItem("T002", 13);
			}
			else if (currentOffer.GetAppStoreId() == "PACK02")
			{
				Debug.Log("PACK02");
				Game.GetInventoryManager().GetToolManager().AddItem("T003", 9);
			}
			else if (currentOffer.GetAppStoreId() == "PACK03")
			{
				Debug.Log("PACK03");
				Game.GetInventoryManager().GetToolManager().AddItem("T001", 18);
			}
			else if (currentOffer.GetAppStoreId() == "PACK04")
			{
				Debug.Log("PACK04");
				Game.GetInventoryManager().GetToolManager().AddItem("T004", 19);
			}
		}
		
		
		if (currentProduct != null)
		{
			if (currentProduct.GetMoneyType() == MoneyType.silver)
			{
				// A valid discount doubles every pack type except mini. For example, a silver pack
				// with a total count of 500 grants 1000 silver under a discount and 500 without
				// one.
				if (DiscountController.GetSingleton().DiscountIsValid() && currentProduct.GetPackType() != MoneyPackType.mini)
				{
					totalCount = currentProduct.GetTotalCount() * 2;
					Debug.Log("IAManager : AddItemsToPlayerById : Give UnityPlayer Silver + Bonus (" + totalCount + ")");
					Game.GetPlayerStats().AddSilver(totalCount);
				}
				else
				{
					totalCount = currentProduct.GetTotalCount();
					Debug.Log("IAManager : AddItemsToPlayerById : Give UnityPlayer Silver Without Bonus (" + totalCount + ")");
					Game.GetPlayerStats().AddSilver(totalCount);
				}

                // Large, very large and giant silver packs also grant 15, 20 or 25 gold, but only
                // while the bank bonus is valid. This happens whether or not the discount applies.
                if (currentProduct.GetPackType() == MoneyPackType.large || currentProduct.GetPackType() == MoneyPackType.verylarge)
				{
					if (BankBonusController.GetSingleton().BankBonusIsValid())
					{
                        if (currentProduct.GetPackType() == MoneyPackType.large)
                        {
                            Game.GetPlayerStats().AddGold(15);
                        }
                        if (currentProduct.GetPackType() == MoneyPackType.verylarge)
                        {
                            Game.GetPlayerStats().AddGold(20);
                        }
					}
				}
				else if (currentProduct.GetPackType() == MoneyPackType.giant)
				{
					if (BankBonusController.GetSingleton().BankBonusIsValid())
					{
						Game.GetPlayerStats().AddGold(25);
					}
				}
			}
			else if (currentProduct.GetMoneyType() == MoneyType.gold)
			{
				// Gold follows the same discount rule. For example, a non-mini pack of 40 gold
				// grants 80 during a discount.
				if (DiscountController.GetSingleton().DiscountIsValid() && currentProduct.GetPackType() != MoneyPackType.mini)
				{
					totalCount = currentProduct.GetTotalCount() * 2;
					Debug.Log("IAManager : AddItemsToPlayerById : Give UnityPlayer Gold + Bonus (" + totalCount + ")");
					Game.GetPlayerStats().AddGold(totalCount);
				}
				else
				{
					totalCount = currentProduct.GetTotalCount();
					Debug.Log("IAManager : AddItemsToPlayerById : Give UnityPlayer Gold Without Bonus (" + totalCount + ")");
					Game.GetPlayerStats().AddGold(totalCount);
				}

                // Large, very large and giant gold packs grant 3000, 3500 or 4000 bonus silver
                // while the bank bonus is valid.
                if (currentProduct.GetPackType() == MoneyPackType.large || currentProduct.GetPackType() == MoneyPackType.verylarge)
				{
					if (BankBonusController.GetSingleton().BankBonusIsValid())
					{
                        if (currentProduct.GetPackType() == MoneyPackType.large)
                        {
                            Game.GetPlayerStats().AddSilver(3000);
                        }
                        if (currentProduct.GetPackType() == MoneyPackType.verylarge)
                        {
                            Game.GetPlayerStats().AddSilver(3500);
                        }
					}
				}
				else if (currentProduct.GetPackType() == MoneyPackType.giant)
				{
					if (BankBonusController.GetSingleton().BankBonusIsValid())
					{
						Game.GetPlayerStats().AddSilver(4000);
					}
				}
			}
		}

		// Saving before clearing the fields means the granted amounts are stored before the
		// pending purchase is forgotten.
		Game.Save();
		currentOffer = null;
		currentProduct = null;
	}
	
	#endregion
	
	#region Event

	/// <summary>
	/// The events are static, so removing these handlers in OnDisable stops them from calling a
	/// disabled or destroyed instance.
	/// </summary>
	void OnEnable()
	{
		BillingService.billingSupportedEvent += billingSupportedEvent;
		BillingService.billingNotSupportedEvent += billingNotSupportedEvent;
		BillingService.queryInventoryFailedEvent += queryInventoryFailedEvent;
		BillingService.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		BillingService.purchaseFailedEvent += purchaseFailedEvent;
		BillingService.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable()
	{
		BillingService.billingSupportedEvent -= billingSupportedEvent;
		BillingService.billingNotSupportedEvent -= billingNotSupportedEvent;
		BillingService.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		BillingService.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		BillingService.purchaseFailedEvent -= purchaseFailedEvent;
		BillingService.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	
	void billingSupportedEvent()
	{
		Debug.Log("IAManager : Events : billingSupportedEvent");
	}
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("IAManager : Events : billingNotSupportedEvent: " + error);
	}
	
	/// <summary>
	/// A failed query closes the plank and drops the pending offer and product, so a later
	/// completion cannot grant them.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log("IAManager : Events : queryInventoryFailedEvent: " + error);
		DestroyWaitPlank();
		currentOffer = null;
		currentProduct = null;
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log("IAManager : Events : purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		// Items are granted as soon as this event arrives. The purchase data and signature are
		// only written to the log here.
		AddItemsToPlayerById();
	}
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log("IAManager : Events : purchaseFailedEvent: " + error + ", response: " + response);
		// Unlike a failed query, a failed purchase removes only the plank and leaves
		// currentProduct and currentOffer as they are.
		DestroyWaitPlank();
	}

	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("IAManager : Events : consumePurchaseFailedEvent: " + error);
	}
	#endregion

	#region Wait plank

	public void CreateWaitPlank()
	{
		Debug.Log("IAManager : CreateWaitPlank");
		// The plank is placed at the origin on the LAYER_MAX z depth.
		ObjectUtils.CreateGameObject(PrefabsHolder.GetBankWaitPlankPrefab(), 0, 0, StandardPositions.LAYER_MAX.z);
	}

	public void DestroyWaitPlank()
	{
		Debug.Log("IAManager : DestroyWaitPlank");
		// Every BankWaitPlank in the scene is destroyed, so planks left over from repeated
		// purchase requests are cleared as well.
		var planks = SceneUtils.FindObjectsOfType<BankWaitPlank>();
		foreach (BankWaitPlank plank in planks) {
			Destroy(plank.gameObject);
		}
	}

	#endregion
}
