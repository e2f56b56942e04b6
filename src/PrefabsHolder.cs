/*
 * Keeps static GameObject fields for the prefabs behind the game's panels, dialogs, effects, icons
 * and tutorial markers, so callers ask a getter instead of naming resource paths themselves. Each
 * getter passes its field by ref to Utils.LoadPrefab together with a path string, then returns the
 * field as it stands after that call, so the field is the cache slot the loader reads and fills.
 * Unload methods set a slot back to null, which means the next getter call hands the loader an
 * empty slot again. A few getters choose between two paths from CrSettings flags at call time, and
 * one builds its path from a caller-supplied string. There is no instance state: every slot is
 * shared by all callers in the program.
 */
using UnityEngine;

/// <summary>
/// Static, so every caller reads and clears the same slots; there is no per-scene or per-object
/// copy, and clearing a slot in one place affects every later getter call anywhere.
/// </summary>
public static class PrefabsHolder  {
	private const string PHONE_PATH = "iPhone/";	
	
	/// <summary>
	/// Each field below is written by one getter and cleared only by that getter's Unload method,
	/// where one exists; the resource path lives in the getter, not beside the field.
	/// </summary>
	private static GameObject centeredSpriteTextSz60Prefab = null;
	private static GameObject takeSearchableObjectParticlesPrefab = null;
	private static GameObject bezierParticlesPrefab = null;
	private static GameObject darkPanelPrefab = null;
	private static GameObject silverIconPrefab = null;
	private static GameObject goldIconPrefab = null;
	private static GameObject expIconPrefab = null;
	private static GameObject storePanelPrefab = null;
	private static GameObject inventoryPanelPrefab = null;	
	private static GameObject avatarPanelPrefab = null;
	private static GameObject helpPanelPrefab = null;
	private static GameObject journalPanelPrefab = null;
	private static GameObject darkTexturePrefab = null;
	/// <summary>
	/// Holds the Objects/BlackTexture resource, not DarkTexture, and UnloadDarkTexturePrefab does
	/// not reset it, so once filled it stays referenced here.
	/// </summary>
	private static GameObject darkTexturePrefab1 = null;
	private static GameObject buttonWithTextPrefab = null;
	private static GameObject killEnemyPanelPrefab = null;
	private static GameObject patientRewardPanelPrefab = null;
	private static GameObject collectionPanelPrefab = null;
	private static GameObject dotOnPrefab = null;
	private static GameObject dotOffPrefab = null;
	private static GameObject chargeParticlesEffectPrefab = null;
	private static GameObject androidBordersPrefab = null;
	private static GameObject bankPrefab = null;
	private static GameObject strikePrefab = null;
	private static GameObject confirmDialogPrefab = null;
	/// <summary>
	/// Backs GetNetworkPanelPrefab and UnloadNetworkPanelPrefab; the field name and the path it is
	/// filled from differ.
	/// </summary>
	private static GameObject socialPanel = null;
	private static GameObject waitOperationObject = null;
	private static GameObject sendMessagePanelPrefab = null;
	private static GameObject friendWallPanelPrefab = null;
	private static GameObject textFieldDialogPrefab = null;
	private static GameObject askFriendsPanelPrefab = null;
	private static GameObject giftFriendsPanelPrefab = null;
	private static GameObject chargeElementInfoPanel = null;
	private static GameObject questDialogPanel = null;
	private static GameObject questOwnerPanel = null;
	private static GameObject contourParticles = null;
	private static GameObject giftsPanelPrefab = null;
	private static GameObject enterRoomPanel = null;
	private static GameObject exitRoomPanel = null;
	private static GameObject storyCollectionPanel = null;
	private static GameObject circlesEffectPrefab = null;
	private static GameObject buyProductDialogPrefab = null;
	private static GameObject objectivePanelPrefab = null;
	private static GameObject fullStoryCollectionPanelPrefab = null;
	private static GameObject messageBoxPanelPrefab = null;
	private static GameObject soParticlesPrefab = null;
	private static GameObject addedCollectionElementPanelPrefab = null;
	private static GameObject questStartedTextPanelPrefab = null;
	private static GameObject levelUpPanelPrefab = null;
	private static GameObject famehallPrefab = null;
	private static GameObject emptySpritePrefab = null;
	private static GameObject findCollectionElementRewardPanelPrefab = null;
	private static GameObject sideQuestRewardPanelPrefab = null;
	private static GameObject pausedPanelPrefab = null;
	private static GameObject dailyBonusPanelPrefab = null;
	private static GameObject enemyRewardPanelPrefab = null;
	private static GameObject actionMessageBoxPanelPrefab = null;
	private static GameObject collectionFullDialogPrefab = null;
	private static GameObject chargedCollectionRewardPanelPrefab = null;
	private static GameObject settingsPanelPrefab = null;
	private static GameObject gameSettingsPanelPrefab = null;
	private static GameObject screenshotPanelPrefab = null;
	private static GameObject waitPlankPrefab = null;
	private static GameObject fullscreenColliderPrefab = null;
	private static GameObject tutorialTextPanelPrefab = null;
	private static GameObject lookArrowPrefab = null;
	private static GameObject tapArrowPrefab = null;
	private static GameObject spotPrefab = null;
	private static GameObject spot4Prefab = null;
	private static GameObject spot2Prefab = null;
	private static GameObject loadLevelPanelPrefab = null;
	/// <summary>
	/// One slot shared by every name passed to GetSpleshScreenPrefab, whatever splash screen the
	/// caller asks for.
	/// </summary>
	private static GameObject loadSpleshSccreenPrefab = null;
	private static GameObject renewableQuestRewardPanelPrefab = null;
	private static GameObject storyAnimationPanelPrefab = null;
	private static GameObject bankWaitPlank = null;	
	private static GameObject infoIconDialogPrefab = null;
	private static GameObject creditsPanel = null;
	private static GameObject infoIconDialogYesNoPrefab = null;
	private static GameObject redPerspectivePrefab = null;
	private static GameObject noteTextPrefab = null;
	private static GameObject achievmentPanelPrefab = null;
	private static GameObject achievmentRankRewardPanelPrefab = null;
	private static GameObject notePanel = null;
	/// <summary>
	/// From here on the fields have no initializer; static reference fields still start as null, so
	/// they behave exactly like the ones above.
	/// </summary>
	private static GameObject starPrefab;
	private static GameObject msItemPanelPrefab;
	private static GameObject msPlayerMindPanelPrefab;
	private static GameObject expSilverRewardPanelPrefab;
	private static GameObject moviePanelPrefab;
	private static GameObject learningPanelPrefab;
	private static GameObject manualArrowPrefab;
	private static GameObject manualArrowLookPrefab;
	private static GameObject manualArrowTapPrefab;
	private static GameObject storeBuyUseDialogPrefab;
	private static GameObject inputNameDialogPrefab;
	private static GameObject inputNameDialogNewPrefab;
	private static GameObject HotOfferPanelPrefab;
	private static GameObject nightSpotPrefab;
	private static GameObject hourBonusPanelPrefab;
	private static GameObject hourBonusTimerPanelPrefab;
	private static GameObject alchemyPanelPrefab;
	private static GameObject alchemyParticles;
	private static GameObject discountPanelPrefab;
	private static GameObject blocksPanelPrefab;
	private static GameObject firstPurchaseBonusPanelPrefab;
	private static GameObject endOfStoryMessagePanelPrefab;
	private static GameObject bankBonusPanelPrefab;
	
	/// <summary>
	/// The shared getter pattern: the field goes by ref to Utils.LoadPrefab with a fixed path, and
	/// the method returns the field afterwards, so whatever the loader leaves in the slot,
	/// including null, is what the caller receives.
	/// </summary>
	public static GameObject GetBlocksPanelPrefab() {
        Utils.LoadPrefab(ref blocksPanelPrefab, "Panels/BlocksPanel");		
        return blocksPanelPrefab;
    }

    /// <summary>
    /// No unload method exists for this slot, so after the first fill it stays referenced for as
    /// long as the program runs.
    /// </summary>
    public static GameObject GetAlchemyParticlesPrefab()
    {
        Utils.LoadPrefab(ref alchemyParticles, "Prefabs/AlchemyParticles");
        return alchemyParticles;
    }

	/// <summary>
	/// The network flag is read on every call, not only the first. With EnableNetworkFeature true
	/// the path is Panels/AlchemyPanel, with it false Panels/AlchemyPanelNoNetwork; both variants
	/// share alchemyPanelPrefab, so UnloadAlchemyPanelPrefab clears whichever one was stored.
	/// </summary>
	public static GameObject GetAlchemyPanelPrefab() {
		if (CrSettings.EnableNetworkFeature) {
          Utils.LoadPrefab(ref alchemyPanelPrefab, "Panels/AlchemyPanel");
		} else {
          Utils.LoadPrefab(ref alchemyPanelPrefab, "Panels/AlchemyPanelNoNetwork");			
		}		
        return alchemyPanelPrefab;
    }	

	/// <summary>
	/// Only drops this holder's reference; nothing is destroyed here, and objects already created
	/// from the prefab are not touched by this method.
	/// </summary>
	public static void UnloadAlchemyPanelPrefab() {
		alchemyPanelPrefab = null;
	}
	
	public static GameObject GetNightSpotPrefab() {
        Utils.LoadPrefab(ref nightSpotPrefab, "Prefabs/NightSpot");
        return nightSpotPrefab;
    }

	/// <summary>
	/// Kept in its own slot apart from the InputNameDialogNew prefab, so both dialogs can be held
	/// at the same time without one replacing the other.
	/// </summary>
	public static GameObject GetInputNameDialogPrefab() {
        Utils.LoadPrefab(ref inputNameDialogPrefab, "Panels/InputNameDialog");
        return inputNameDialogPrefab;
    }	

	/// <summary>
	/// Separate field and path from GetInputNameDialogPrefab; neither of the two name dialogs has
	/// an unload method.
	/// </summary>
	public static GameObject GetInputNameDialogNewPrefab() {
        Utils.LoadPrefab(ref inputNameDialogNewPrefab, "Panels/InputNameDialogNew");
        return inputNameDialogNewPrefab;
    }

	/// <summary>
	/// Paired with UnloadStoreBuyUseDialogPrefab below, which is the only place this slot is reset.
	/// </summary>
	public static GameObject GetStoreBuyUseDialogPrefab() {
        Utils.LoadPrefab(ref storeBuyUseDialogPrefab, "Panels/StoreBuyUseDialog");
        return storeBuyUseDialogPrefab;
    }

	/// <summary>
	/// After this, the next GetStoreBuyUseDialogPrefab call passes a null slot to the loader again.
	/// </summary>
	public static void UnloadStoreBuyUseDialogPrefab(){
      storeBuyUseDialogPrefab = null;		
	}

	public static GameObject GetManualArrowLookPrefab() {
        Utils.LoadPrefab(ref manualArrowLookPrefab, "Prefabs/ManualArrowLook");
        return manualArrowLookPrefab;
    }

	public static GameObject GetManualArrowTapPrefab() {
        Utils.LoadPrefab(ref manualArrowTapPrefab, "Prefabs/ManualArrowTap");
        return manualArrowTapPrefab;
    }

	/// <summary>
	/// Paired with UnloadExpSilverRewardPanelPrefab, which resets this slot to null.
	/// </summary>
	public static GameObject GetExpSilverRewardPanelPrefab() {
        Utils.LoadPrefab(ref expSilverRewardPanelPrefab, "Panels/ExpSilverRewardPanel");
        return expSilverRewardPanelPrefab;
    }

	public static void UnloadExpSilverRewardPanelPrefab() {
		expSilverRewardPanelPrefab = null;		
	}

	/// <summary>
	/// Path sits in the Panels/MS subfolder, while the MS item panel below loads directly from
	/// Panels.
	/// </summary>
	public static GameObject GetMSPlayerMindPanelPrefab() {
        Utils.LoadPrefab(ref msPlayerMindPanelPrefab, "Panels/MS/MSPlayerMindPanel");
        return msPlayerMindPanelPrefab;
    }

	public static GameObject GetMSItemPanelPrefab() {
        Utils.LoadPrefab(ref msItemPanelPrefab, "Panels/MSItemPanel");
        return msItemPanelPrefab;
    }

	/// <summary>
	/// Exposed as a read-only property rather than a Get method; every read of StarPrefab runs the
	/// loader call, the same as the getters do. No unload method exists for starPrefab.
	/// </summary>
	public static GameObject StarPrefab {
		get {
			Utils.LoadPrefab(ref starPrefab, "Prefabs/Star");			
			return starPrefab;
		}
	}
	
	/// <summary>
	/// Backed by bankWaitPlank, which is separate from the general waitPlankPrefab slot and has no
	/// unload method.
	/// </summary>
	public static GameObject GetBankWaitPlankPrefab() {
        Utils.LoadPrefab(ref bankWaitPlank, "Panels/BankWaitPlank");
        return bankWaitPlank;
    }

    /// <summary>
    /// Also the slot behind GetSearchableSpriteTextPrefab, so two getters hand out the same object
    /// from here.
    /// </summary>
    public static GameObject GetCenteredSpriteTextSz60Prefab() {
        Utils.LoadPrefab(ref centeredSpriteTextSz60Prefab, "Texts/Txt_CenteredSz60");
        return centeredSpriteTextSz60Prefab;
    }	

    /// <summary>
    /// Resets the slot for both GetCenteredSpriteTextSz60Prefab and GetSearchableSpriteTextPrefab,
    /// because the second only forwards to the first.
    /// </summary>
    public static void UnloadCenteredSpriteTextSz60Prefab() {
        centeredSpriteTextSz60Prefab = null;
    }

    /// <summary>
    /// Has no slot or path of its own: it forwards to GetCenteredSpriteTextSz60Prefab and returns
    /// that result unchanged.
    /// </summary>
    public static GameObject GetSearchableSpriteTextPrefab() {
        return GetCenteredSpriteTextSz60Prefab();
    }

    /// <summary>
    /// Filled from Effects/Ptcl_SOTake; this is a different slot from soParticlesPrefab, which
    /// loads Effects/SOParticles.
    /// </summary>
    public static GameObject GetTakeSearchableObjectParticlesPrefab() {
        Utils.LoadPrefab(ref takeSearchableObjectParticlesPrefab, "Effects/Ptcl_SOTake");
        return takeSearchableObjectParticlesPrefab;
    }

    /// <summary>
    /// Clears takeSearchableObjectParticlesPrefab, the Ptcl_SOTake slot, and leaves
    /// soParticlesPrefab alone; that one has its own UnloadSOParticlePrefab.
    /// </summary>
    public static void UnloadSearchableObjectParticlesPrefab() {
        takeSearchableObjectParticlesPrefab = null;
    }
	
    /// <summary>
    /// Paired with UnloadBezierParticlesPrefab below.
    /// </summary>
    public static GameObject GetBezierParticlesPrefab() {
        Utils.LoadPrefab(ref bezierParticlesPrefab, "Effects/Ptcl_Bezier");
        return bezierParticlesPrefab;
    }

    public static void UnloadBezierParticlesPrefab() {
        bezierParticlesPrefab = null;
    }

    public static GameObject GetDarkPanelPrefab() {
        Utils.LoadPrefab(ref darkPanelPrefab, "Panels/DarkPanel");
        return darkPanelPrefab;
    }	

    /// <summary>
    /// The silver, gold and experience icon getters all read from the Icons folder and none of them
    /// has an unload method.
    /// </summary>
    public static GameObject GetSilverIconPrefab() {
        Utils.LoadPrefab(ref silverIconPrefab, "Icons/silver");
        return silverIconPrefab;
    }

    public static GameObject GetGoldIconPrefab() {
        Utils.LoadPrefab(ref goldIconPrefab, "Icons/gold");
        return goldIconPrefab;
    }

    public static GameObject GetExpIconPrefab() {
        Utils.LoadPrefab(ref expIconPrefab, "Icons/exp");
        return expIconPrefab;
    }

    public static GameObject GetStorePrefab() {
        Utils.LoadPrefab(ref storePanelPrefab, "Panels/Shop");
        return storePanelPrefab;
    }

    public static GameObject GetInventoryPrefab() {
        Utils.LoadPrefab(ref inventoryPanelPrefab, "Panels/Inventory");
        return inventoryPanelPrefab;
    }	

    /// <summary>
    /// Filled from Objects/DarkTexture; GetDarkTexturePrefab1 below uses a different slot and the
    /// Objects/BlackTexture path.
    /// </summary>
    public static GameObject GetDarkTexturePrefab() {
        Utils.LoadPrefab(ref darkTexturePrefab, "Objects/DarkTexture");
        return darkTexturePrefab;
    }

    public static GameObject GetDarkTexturePrefab1() {
        Utils.LoadPrefab(ref darkTexturePrefab1, "Objects/BlackTexture");
        return darkTexturePrefab1;
    }

    /// <summary>
    /// Resets only darkTexturePrefab; the BlackTexture slot filled by GetDarkTexturePrefab1 is not
    /// cleared here.
    /// </summary>
    public static void UnloadDarkTexturePrefab() {
        darkTexturePrefab = null;
    }

    public static GameObject GetButtonWithTextPrefab() {
        Utils.LoadPrefab(ref buttonWithTextPrefab, "Buttons/ButtonWithText");
        return buttonWithTextPrefab;
    }	

    /// <summary>
    /// Paired with UnloadKillEnemyPanelPrefab, which is the only reset for this slot.
    /// </summary>
    public static GameObject GetKillEnemyPanelPrefab() {
        Utils.LoadPrefab(ref killEnemyPanelPrefab, "Panels/KillEnemyPanel");
        return killEnemyPanelPrefab;
    }

    public static void UnloadKillEnemyPanelPrefab() {
        killEnemyPanelPrefab = null;
    }

    public static GameObject GetPatientRewardPanelPrefab() {
        Utils.LoadPrefab(ref patientRewardPanelPrefab, "Panels/PatientRewardPanel");
        return patientRewardPanelPrefab;
    }

    public static void UnloadPatientRewardPanelPrefab() {
        patientRewardPanelPrefab = null;
    }

    /// <summary>
    /// Same flag-driven choice as the alchemy panel: true gives Panels/CollectionPanel, false gives
    /// Panels/CollectionPanelNoNetwork, both stored in collectionPanelPrefab and cleared by
    /// UnloadCollectionPanelPrefab further down.
    /// </summary>
    public static GameObject GetCollectionPanelPrefab() {
		if (CrSettings.EnableNetworkFeature) {
          Utils.LoadPrefab(ref collectionPanelPrefab, "Panels/CollectionPanel");		
		} else {
          Utils.LoadPrefab(ref collectionPanelPrefab, "Panels/CollectionPanelNoNetwork");
		}		
        return collectionPanelPrefab;
    }	

    /// <summary>
    /// The condition is written negated compared with the other network getters, but the mapping
    /// matches them: with the flag false it loads Panels/InformationNoNews, with it true
    /// Panels/Information, both into helpPanelPrefab.
    /// </summary>
    public static GameObject GetHelpPanelPrefab() {
        if (!CrSettings.EnableNetworkFeature) {
            Utils.LoadPrefab(ref helpPanelPrefab, "Panels/InformationNoNews");
        } else {
            Utils.LoadPrefab(ref helpPanelPrefab, "Panels/Information");
        }

        return helpPanelPrefab;
    }

    public static void UnloadHelpPanelPrefab() {
        helpPanelPrefab = null;
    }

    public static GameObject GetJournalPanelPrefab() {
        Utils.LoadPrefab(ref journalPanelPrefab, "Panels/Journal");
        return journalPanelPrefab;
    }

    public static void UnloadJournalPanelPrefab() {
        journalPanelPrefab = null;
    }	

    /// <summary>
    /// Chooses on EnableStandaloneBuild rather than the network flag: true gives
    /// Panels/ProfilePanel, false gives Panels/AvatarPanel. Both share avatarPanelPrefab, so
    /// UnloadAvatarPanelPrefab resets whichever was stored.
    /// </summary>
    public static GameObject GetAvatarPanelPrefab() {

		if (CrSettings.EnableStandaloneBuild) {
            Utils.LoadPrefab(ref avatarPanelPrefab, "Panels/ProfilePanel");		
		} else {
          Utils.LoadPrefab(ref avatarPanelPrefab, "Panels/AvatarPanel");		
		}		
        return avatarPanelPrefab;
    }	

    public static void UnloadAvatarPanelPrefab() {
        avatarPanelPrefab = null;
    }

    public static GameObject GetDotOnPrefab() {
        Utils.LoadPrefab(ref dotOnPrefab, "Objects/DotOn");
        return dotOnPrefab;
    }

    public static GameObject GetDotOffPrefab() {
        Utils.LoadPrefab(ref dotOffPrefab, "Objects/DotOff");
        return dotOffPrefab;
    }

    public static GameObject GetChargeParticlesEffectPrefab() {
        Utils.LoadPrefab(ref chargeParticlesEffectPrefab, "Effects/Charge");
        return chargeParticlesEffectPrefab;
    }	

    /// <summary>
    /// Path uses its own AndroidBorders folder rather than Panels or Prefabs; there is no unload
    /// method for this slot.
    /// </summary>
    public static GameObject GetAndroidBordersPrefab() {
        Utils.LoadPrefab(ref androidBordersPrefab, "AndroidBorders/AndroidBorders");
        return androidBordersPrefab;
    }

    /// <summary>
    /// Network flag true loads Panels/Bank, false loads Panels/BankNoNetwork; both land in
    /// bankPrefab.
    /// </summary>
    public static GameObject GetBankPrefab() {
        if (CrSettings.EnableNetworkFeature) {
            Utils.LoadPrefab(ref bankPrefab, "Panels/Bank");
        } else {
            Utils.LoadPrefab(ref bankPrefab, "Panels/BankNoNetwork");
        }
        return bankPrefab;
    }

    /// <summary>
    /// The log runs after the assignment, so it reports the cleared state. Concatenating a null
    /// reference onto a string gives an empty string in C#, so the logged text is just the label
    /// with nothing after it.
    /// </summary>
    public static void UnloadBankPrefab() {
        bankPrefab = null;
        Debug.Log("bankPrefab =" + bankPrefab);
    }	

    public static GameObject GetStrikePrefab() {
        Utils.LoadPrefab(ref strikePrefab, "Objects/Strike");
        return strikePrefab;
    }

    public static GameObject GetConfirmDialogPrefab() {
        Utils.LoadPrefab(ref confirmDialogPrefab, "Panels/ConfirmDialog");
        return confirmDialogPrefab;
    }	

    public static void UnloadConfirmDialogPrefab() {
        confirmDialogPrefab = null;
    }

    /// <summary>
    /// Paired with UnloadWaitOperationObjectPrefab; the path is under Objects, not Panels.
    /// </summary>
    public static GameObject GetWaitOperationObjectPrefab() {
        Utils.LoadPrefab(ref waitOperationObject, "Objects/WaitOperationObject");
        return waitOperationObject;
    }

    public static void UnloadWaitOperationObjectPrefab() {
        waitOperationObject = null;
    }

    /// <summary>
    /// Stores into the socialPanel field; UnloadNetworkPanelPrefab is the method that resets it.
    /// </summary>
    public static GameObject GetNetworkPanelPrefab() {
        Utils.LoadPrefab(ref socialPanel, "Panels/NetworkPanel");
        return socialPanel;
    }

    public static GameObject GetSendMessagePanelPrefab() {
        Utils.LoadPrefab(ref sendMessagePanelPrefab, "Panels/SendMessagePanel");
        return sendMessagePanelPrefab;
    }	

    public static GameObject GetFriendWallPanelPrefab() {
        Utils.LoadPrefab(ref friendWallPanelPrefab, "Panels/FriendWallPanel");
        return friendWallPanelPrefab;
    }

    public static GameObject GetTextFieldDialogPrefab() {
        Utils.LoadPrefab(ref textFieldDialogPrefab, "Panels/TextFieldDialog");
        return textFieldDialogPrefab;
    }

    /// <summary>
    /// Named without the Prefab suffix but returns the prefab slot askFriendsPanelPrefab, the same
    /// pattern as the other getters.
    /// </summary>
    public static GameObject GetAskFriendsPanel() {
        Utils.LoadPrefab(ref askFriendsPanelPrefab, "Panels/AskFriendsPanel");
        return askFriendsPanelPrefab;
    }

    /// <summary>
    /// Slot giftFriendsPanelPrefab is separate from giftsPanelPrefab; UnloadGiftPanelPrefab does
    /// not reset this one.
    /// </summary>
    public static GameObject GetGiftFriendsPanel() {
        Utils.LoadPrefab(ref giftFriendsPanelPrefab, "Panels/GiftFriendsPanel");
        return giftFriendsPanelPrefab;
    }	

    public static GameObject GetChargeElementInfoPanel() {
        Utils.LoadPrefab(ref chargeElementInfoPanel, "Panels/ChargeElementInfoPanel");
        return chargeElementInfoPanel;
    }

    /// <summary>
    /// Paired with UnloadQuestDialogPanelPrefab; the quest owner panel below has its own slot and
    /// unload.
    /// </summary>
    public static GameObject GetQuestDialogPanelPrefab() {
        Utils.LoadPrefab(ref questDialogPanel, "Panels/QuestDialogPanel");
        return questDialogPanel;
    }

    public static void UnloadQuestDialogPanelPrefab() {
        questDialogPanel = null;
    }

    public static GameObject GetQuestOwnerPanelPrefab() {
        Utils.LoadPrefab(ref questOwnerPanel, "Panels/QuestOwnerPanel");
        return questOwnerPanel;
    }

    public static void UnloadQuestOwnerPanelPrefab() {
        questOwnerPanel = null;
    }

    public static GameObject GetContourParticles() {
        Utils.LoadPrefab(ref contourParticles, "Effects/Contour");
        return contourParticles;
    }	

    /// <summary>
    /// Reset by UnloadGiftPanelPrefab near the end, whose name differs slightly from this getter.
    /// </summary>
    public static GameObject GetGiftsPanelPrefab() {
        Utils.LoadPrefab(ref giftsPanelPrefab, "Panels/GiftsPanel");
        return giftsPanelPrefab;
    }	

    /// <summary>
    /// Reset by UnloadEnterRoomPanelPrefab, which also logs the cleared value.
    /// </summary>
    public static GameObject GetEnterRoomPanelPrefab() {
        Utils.LoadPrefab(ref enterRoomPanel, "Panels/EnterRoomPanel");
        return enterRoomPanel;
    }

    public static GameObject GetExitRoomPanelPrefab() {
        Utils.LoadPrefab(ref exitRoomPanel, "Panels/ExitRoomPanel");
        return exitRoomPanel;
    }

    /// <summary>
    /// The full story collection panel further down is a separate slot and path; neither has an
    /// unload method.
    /// </summary>
    public static GameObject GetStoryCollectionPanelPrefab() {
        Utils.LoadPrefab(ref storyCollectionPanel, "Panels/StoryCollectionPanel");
        return storyCollectionPanel;
    }	

    public static GameObject GetCirclesEffectPrefab() {
        Utils.LoadPrefab(ref circlesEffectPrefab, "Effects/CirclesEffect");
        return circlesEffectPrefab;
    }	

    public static GameObject GetBuyProductDialogPrefab() {
        Utils.LoadPrefab(ref buyProductDialogPrefab, "Panels/BuyProductDialog");
        return buyProductDialogPrefab;
    }	

    public static GameObject GetObjectivePanelPrefab() {
        Utils.LoadPrefab(ref objectivePanelPrefab, "Panels/ObjectivePanel");
        return objectivePanelPrefab;
    }

    public static void UnloadObjectivePanelPrefab() {
        objectivePanelPrefab = null;
    }

    public static GameObject GetFullStoryCollectionPanelPrefab() {
        Utils.LoadPrefab(ref fullStoryCollectionPanelPrefab, "Panels/FullStoryCollectionPanel");
        return fullStoryCollectionPanelPrefab;
    }	

    public static GameObject GetMessageBoxPanelPrefab() {
        Utils.LoadPrefab(ref messageBoxPanelPrefab, "Panels/MessageBoxPanel");
        return messageBoxPanelPrefab;
    }	

    /// <summary>
    /// Reset by UnloadSOParticlePrefab, which is distinct from the unload for the Ptcl_SOTake
    /// particles.
    /// </summary>
    public static GameObject GetSOParticlesPrefab() {
        Utils.LoadPrefab(ref soParticlesPrefab, "Effects/SOParticles");
        return soParticlesPrefab;
    }

    public static void UnloadSOParticlePrefab() {
        soParticlesPrefab = null;
    }

    public static GameObject GetAddedCollectionElementPanelPrefab() {
        Utils.LoadPrefab(ref addedCollectionElementPanelPrefab, "Panels/AddedCollectionElementPanel");
        return addedCollectionElementPanelPrefab;
    }

    public static void UnloadAddedCollectionElementPanelPrefab() {
        addedCollectionElementPanelPrefab = null;
    }

    public static GameObject GetQuestStartedTextPanelPrefab() {
        Utils.LoadPrefab(ref questStartedTextPanelPrefab, "Panels/QuestStartedTextPanel");
        return questStartedTextPanelPrefab;
    }	

    /// <summary>
    /// Network flag true loads Panels/LevelUpPanel, false Panels/LevelUpPanelNoNetwork, both into
    /// levelUpPanelPrefab.
    /// </summary>
    public static GameObject GetLevelUpPanelPrefab() {

		if (CrSettings.EnableNetworkFeature) {
          Utils.LoadPrefab(ref levelUpPanelPrefab, "Panels/LevelUpPanel");
		} else {
          Utils.LoadPrefab(ref levelUpPanelPrefab, "Panels/LevelUpPanelNoNetwork");			
		}		

        return levelUpPanelPrefab;
    }	

    public static void UnloadLevelUpPanelPrefab() {
        levelUpPanelPrefab = null;
    }

    public static GameObject GetFamehallPrefab() {
        Utils.LoadPrefab(ref famehallPrefab, "Panels/Famehall");
        return famehallPrefab;
    }	
	
    public static GameObject GetEmptySpritePrefab() {
        Utils.LoadPrefab(ref emptySpritePrefab, "Prefabs/EmptySprite");
        return emptySpritePrefab;
    }

    /// <summary>
    /// The method name, the field findCollectionElementRewardPanelPrefab and the path
    /// FindCollectionElementQuestRewardWindow all differ; there is no unload method for this slot.
    /// </summary>
    public static GameObject GetFindCollectionElementPanelPrefab() {
        Utils.LoadPrefab(ref findCollectionElementRewardPanelPrefab, "Panels/FindCollectionElementQuestRewardWindow");
        return findCollectionElementRewardPanelPrefab;
    }

    public static GameObject GetSideQuestRewardPanelPrefab() {
        Utils.LoadPrefab(ref sideQuestRewardPanelPrefab, "Panels/SideQuestRewardPanel");
        return sideQuestRewardPanelPrefab;
    }

    public static void UnloadSideQuestRewardPanelPrefab() {
        sideQuestRewardPanelPrefab = null;
    }	

    public static GameObject GetPausedPanelPrefab() {
        Utils.LoadPrefab(ref pausedPanelPrefab, "Panels/PausedPanel");
        return pausedPanelPrefab;
    }	

    public static GameObject GetDailyBonusPanelPrefab() {
        Utils.LoadPrefab(ref dailyBonusPanelPrefab, "Panels/DailyBonusPanel");
        return dailyBonusPanelPrefab;
    }

    public static void UnloadDailyBonusPanelPrefab() {
        dailyBonusPanelPrefab = null;
    }	

    public static GameObject GetEnemyRewardPanelPrefab() {
        Utils.LoadPrefab(ref enemyRewardPanelPrefab, "Panels/EnemyRewardPanel");
        return enemyRewardPanelPrefab;
    }	

    public static void UnloadEnemyRewardPanelPrefab() {
        enemyRewardPanelPrefab = null;
    }

    /// <summary>
    /// Paired with UnloadActionMessageBoxPanelPrefab; the plain message box panel has no unload
    /// method.
    /// </summary>
    public static GameObject GetActionMessageBoxPanelPrefab() {
        Utils.LoadPrefab(ref actionMessageBoxPanelPrefab, "Panels/ActionMessageBoxPanel");
        return actionMessageBoxPanelPrefab;
    }	

    public static void UnloadActionMessageBoxPanelPrefab() {
        actionMessageBoxPanelPrefab = null;
    }	

    public static GameObject GetCollectionFullDialogPrefab() {
        Utils.LoadPrefab(ref collectionFullDialogPrefab, "Panels/CollectionFullDialog");
        return collectionFullDialogPrefab;
    }	

    public static GameObject GetChargedCollectionRewardPanelPrefab() {
        Utils.LoadPrefab(ref chargedCollectionRewardPanelPrefab, "Panels/ChargedCollectionRewardPanel");
        return chargedCollectionRewardPanelPrefab;
    }	

    public static void UnloadChargedCollectionRewardPanelPrefab() {
        chargedCollectionRewardPanelPrefab = null;
    }

    /// <summary>
    /// Settings and game settings panels use separate slots and paths, each with its own unload
    /// method.
    /// </summary>
    public static GameObject GetSettingsPanelPrefab() {
        Utils.LoadPrefab(ref settingsPanelPrefab, "Panels/SettingsPanel");
        return settingsPanelPrefab;
    }

    public static void UnloadSettingsPanelPrefab() {
        settingsPanelPrefab = null;
    }

    public static GameObject GetGameSettingsPanelPrefab() {
        Utils.LoadPrefab(ref gameSettingsPanelPrefab, "Panels/GameSettingsPanel");
        return gameSettingsPanelPrefab;
    }	

    public static void UnloadGameSettingsPanelPrefab() {
        gameSettingsPanelPrefab = null;
    }	

    public static GameObject GetScreenshotPanelPrefab() {
        Utils.LoadPrefab(ref screenshotPanelPrefab, "Panels/ScreenshotPanel");
        return screenshotPanelPrefab;
    }	

    /// <summary>
    /// General wait plank, kept apart from the bank wait plank slot.
    /// </summary>
    public static GameObject GetWaitPlankPrefab() {
        Utils.LoadPrefab(ref waitPlankPrefab, "Panels/WaitPlank");
        return waitPlankPrefab;
    }	

    public static GameObject GetFullscreenColliderPrefab() {
        Utils.LoadPrefab(ref fullscreenColliderPrefab, "Panels/FullscreenCollider");
        return fullscreenColliderPrefab;
    }	

    public static GameObject GetTutorialTextPanelPrefab() {
        Utils.LoadPrefab(ref tutorialTextPanelPrefab, "Panels/TutorialTextPanel");
        return tutorialTextPanelPrefab;
    }	

    public static GameObject GetLookArrowPrefab() {
        Utils.LoadPrefab(ref lookArrowPrefab, "Prefabs/LookArrow");
        return lookArrowPrefab;
    }

    public static GameObject GetTapArrowPrefab() {
        Utils.LoadPrefab(ref tapArrowPrefab, "Prefabs/TapArrow");
        return tapArrowPrefab;
    }	

    /// <summary>
    /// Spot, Spot4 and Spot2 each have their own slot and path under Prefabs, and none of them has
    /// an unload method.
    /// </summary>
    public static GameObject GetSpotPrefab() {
        Utils.LoadPrefab(ref spotPrefab, "Prefabs/Spot");
        return spotPrefab;
    }	

    public static GameObject GetSpot4Prefab() {
        Utils.LoadPrefab(ref spot4Prefab, "Prefabs/Spot4");
        return spot4Prefab;
    }	

    public static GameObject GetSpot2Prefab() {
        Utils.LoadPrefab(ref spot2Prefab, "Prefabs/Spot2");
        return spot2Prefab;
    }	

    public static GameObject GetLoadLevelPanelPrefab() {
        Utils.LoadPrefab(ref loadLevelPanelPrefab, "Panels/LoadLevelPanel");
        return loadLevelPanelPrefab;
    }	

    /// <summary>
    /// The path is built from the argument, for example text Intro gives SplashScreen/Intro, and a
    /// null text gives just SplashScreen/ because C# concatenation treats null as empty. Every name
    /// shares the single loadSpleshSccreenPrefab slot, and the method returns whatever that slot
    /// holds after the loader call.
    /// </summary>
    public static GameObject GetSpleshScreenPrefab(string text) {
        Utils.LoadPrefab(ref loadSpleshSccreenPrefab, "SplashScreen/" + text);
        return loadSpleshSccreenPrefab;
    }	

    /// <summary>
    /// Resets loadLevelPanelPrefab only; the splash screen slot filled by the getter above has no
    /// unload method.
    /// </summary>
    public static void UnloadLoadLevelPanelPrefab() {
        loadLevelPanelPrefab = null;
    }

    public static GameObject GetRenewableQuestRewardPanelPrefab() {
        Utils.LoadPrefab(ref renewableQuestRewardPanelPrefab, "Panels/RenewableQuestRewardPanel");
        return renewableQuestRewardPanelPrefab;
    }	

    public static GameObject GetStoryAnimationPanelPrefab() {
        Utils.LoadPrefab(ref storyAnimationPanelPrefab, "Panels/StoryAnimationPanel");
        return storyAnimationPanelPrefab;
    }	

    public static GameObject GetInfoIconDialogPrefab() {
        Utils.LoadPrefab(ref infoIconDialogPrefab, "Panels/InfoIconDialog");
        return infoIconDialogPrefab;
    }	

    /// <summary>
    /// Paired with the InfoIconDialog getter; the yes/no variant has its own slot and its own
    /// unload method below.
    /// </summary>
    public static void UnloadInfoIconDialogPrefab() {
        infoIconDialogPrefab = null;
    }	

    public static GameObject GetCreditsPanelPrefab() {
        Utils.LoadPrefab(ref creditsPanel, "Panels/CreditsPanel");
        return creditsPanel;
    }	

    public static GameObject GetInfoIconDialogYesNoPrefab() {
        Utils.LoadPrefab(ref infoIconDialogYesNoPrefab, "Panels/InfoIconDialogYesNo");
        return infoIconDialogYesNoPrefab;
    }	

    public static void UnloadInfoIconDialogYesNoPrefab() {
        infoIconDialogYesNoPrefab = null;
    }	

    /// <summary>
    /// Path sits under Panels even though the field name ends in Prefab like the rest; reset by
    /// UnloadRedPerspectivePrefab.
    /// </summary>
    public static GameObject GetRedPerspectivePrefab() {
        Utils.LoadPrefab(ref redPerspectivePrefab, "Panels/RedPerspective");
        return redPerspectivePrefab;
    }	

    public static void UnloadRedPerspectivePrefab() {
        redPerspectivePrefab = null;
    }	

    public static GameObject GetNoteTextPrefab() {
        Utils.LoadPrefab(ref noteTextPrefab, "Texts/NoteText");
        return noteTextPrefab;
    }	

    /// <summary>
    /// Achievment is spelled this way in both the path and the field, so callers and assets must
    /// use that spelling.
    /// </summary>
    public static GameObject GetAchievmentPrefab() {
        Utils.LoadPrefab(ref achievmentPanelPrefab, "Panels/Achievment");
        return achievmentPanelPrefab;
    }	

    public static void UnloadAchievmentPrefab() {
        achievmentPanelPrefab = null;
    }

    public static GameObject GetAchievmentRankRewardPanelPrefab() {
        Utils.LoadPrefab(ref achievmentRankRewardPanelPrefab, "Panels/AchievmentRankRewardPanel");
        return achievmentRankRewardPanelPrefab;
    }	

    public static void UnloadAchievmentRankRewardPanelPrefab() {
        achievmentRankRewardPanelPrefab = null;
    }		

	/// <summary>
	/// Loads from the Panels/MS subfolder, like the MS player mind panel; there is no unload method
	/// for notePanel.
	/// </summary>
	public static GameObject GetNotePanelPrefab() 
	{
		Utils.LoadPrefab(ref notePanel, "Panels/MS/NotePanel");
		return notePanel;
	}

	public static GameObject GetMoviePanelPrefab() 
	{
		Utils.LoadPrefab(ref moviePanelPrefab, "Panels/MoviePanel");
		return moviePanelPrefab;
	}

	public static GameObject GetLearningPanelPrefab() 
	{
		Utils.LoadPrefab(ref learningPanelPrefab, "Panels/LearningPanel");
		return learningPanelPrefab;
	}

	public static GameObject GetEndOfStoryMessagePanelPrefab() 
	{
		Utils.LoadPrefab(ref endOfStoryMessagePanelPrefab, "Panels/EndOfStoryMessagePanel");
		return endOfStoryMessagePanelPrefab;
	}

	/// <summary>
	/// The plain manual arrow uses its own slot, separate from the Look and Tap manual arrow
	/// variants near the top.
	/// </summary>
	public static GameObject GetManualArrowPrefab()
	{
		Utils.LoadPrefab(ref manualArrowPrefab, "Prefabs/ManualArrow");
		return manualArrowPrefab;
	}

	/// <summary>
	/// The field name starts with a capital letter unlike the others; it has no unload method.
	/// </summary>
	public static GameObject GetHotOfferPanelPrefab() {
        Utils.LoadPrefab(ref HotOfferPanelPrefab, "Panels/HotOfferPanel");
        return HotOfferPanelPrefab;
    }

	public static GameObject GetHourBonusPanelPrefab() {
        Utils.LoadPrefab(ref hourBonusPanelPrefab, "Panels/HourBonusPanel");
        return hourBonusPanelPrefab;
    }

	/// <summary>
	/// Only this slot is reset; the hour bonus timer panel has its own unload method.
	/// </summary>
	public static void UnloadHourBonusPanelPrefab()
	{
	    hourBonusPanelPrefab = null;
	}


	/// <summary>
	/// Paired with UnloadHourBonusTimerPanelPrefab directly below.
	/// </summary>
	public static GameObject GetHourBonusTimerPanelPrefab() {
        Utils.LoadPrefab(ref hourBonusTimerPanelPrefab, "Panels/HourBonusTimerPanel");
        return hourBonusTimerPanelPrefab;
    }

	public static void UnloadHourBonusTimerPanelPrefab()
	{
		hourBonusTimerPanelPrefab = null;
	}

	public static GameObject GetDiscountPanelPrefab() {
        Utils.LoadPrefab(ref discountPanelPrefab, "Panels/DiscountPanel");
        return discountPanelPrefab;
    }

	/// <summary>
	/// No unload method exists for bankBonusPanelPrefab, unlike bankPrefab.
	/// </summary>
	public static GameObject GetBankBonusPanelPrefab() 
	{
		Utils.LoadPrefab(ref bankBonusPanelPrefab, "Panels/BankBonusPanel");
		return bankBonusPanelPrefab;
	}

	/// <summary>
	/// Resets the slot shared by both collection panel variants; the log runs after the reset, so
	/// it prints the label followed by an empty string.
	/// </summary>
	public static void UnloadCollectionPanelPrefab() {
		collectionPanelPrefab = null;        
        Debug.Log("collectionPanelPrefab =" + collectionPanelPrefab);
    }
	
	/// <summary>
	/// Resets the slot filled by GetInventoryPrefab; the log again shows the cleared, empty value.
	/// </summary>
	public static void UnloadInventoryPanelPrefab() {
        inventoryPanelPrefab = null;
        Debug.Log("inventoryPanelPrefab =" + inventoryPanelPrefab);
    }

    /// <summary>
    /// Resets the slot filled by GetStorePrefab, which loads Panels/Shop.
    /// </summary>
    public static void UnloadStorePanelPrefab() {
        storePanelPrefab = null;
        Debug.Log("storePanelPrefab =" + storePanelPrefab);
    }

    /// <summary>
    /// The log label says enterRoomPanelPrefab while the field is enterRoomPanel; both refer to the
    /// slot cleared here.
    /// </summary>
    public static void UnloadEnterRoomPanelPrefab() {
        enterRoomPanel = null;
        Debug.Log("enterRoomPanelPrefab=" + enterRoomPanel);
    }

    public static void UnloadExitRoomPanelPrefab() {
        exitRoomPanel = null;
        Debug.Log("exitRoomPanelPrefab=" + exitRoomPanel);
    }

    /// <summary>
    /// Resets giftsPanelPrefab from GetGiftsPanelPrefab only; giftFriendsPanelPrefab is untouched.
    /// </summary>
    public static void UnloadGiftPanelPrefab() {
        giftsPanelPrefab = null;
        Debug.Log("giftsPanelPrefab=" + giftsPanelPrefab);
    }

    /// <summary>
    /// Resets socialPanel, the slot behind GetNetworkPanelPrefab; the log label uses the
    /// socialPanelPrefab wording.
    /// </summary>
    public static void UnloadNetworkPanelPrefab() {
        socialPanel = null;
        Debug.Log("socialPanelPrefab=" + socialPanel);
    }

	/// <summary>
	/// Paired with UnloadFirstPurchaseBonusPanelPrefab directly below, which is the only reset for
	/// this slot.
	/// </summary>
	public static GameObject GetFirstPurchaseBonusPanelPrefab() {
		Utils.LoadPrefab(ref firstPurchaseBonusPanelPrefab, "Panels/FirstPurchaseBonusPanel");
		return firstPurchaseBonusPanelPrefab;
	}
	
	public static void UnloadFirstPurchaseBonusPanelPrefab() {
		firstPurchaseBonusPanelPrefab = null;
	}	
}
