/*
 * Row view for a story set's charge item. The MonoBehaviour forwards Init and ResetView to its
 * serialized Controls object and passes itself as the parent. Controls shows the item's icon and
 * name, then checks whether the player's other-item inventory holds it. If it does, the row shows
 * a check and the owned marker. If not, it shows a cross, an ask-friends button and a buy frame.
 */
using Veltafen.DataResources;
using System;
using UnityEngine;

[AddComponentMenu("Game/StoryCollection/Charge Element")]
public class StoryCollectionChargeElementView : MonoBehaviour, IGameObject,
    IDataView<StoryCollectionData>
{
    [Serializable]
    public class Controls : BaseViewControls<StoryCollectionData>
    {
        public SpriteBase icon;
        public SpriteText name;
        public SpriteBase check;//it's check or cross

        public GameObject hasObject;

        public UIButton askButton;

        public BuyChargeStorySetFrame buyChargeFrame;

        private StoreDifferentElementTransaction transaction = new StoreDifferentElementTransaction();

        public override void Init(StoryCollectionData data, IGameObject parent)
        {
            base.Init(data, parent);

            // These checks log errors but do not return, and each value is still used below.
            if (Game.GetInventoryManager() == null)
            {
                Debug.LogError("player inventory manager is null");
            }

            if (Game.GetInventoryManager().GetOtherManager() == null)
            {
                Debug.LogError("other manager is null");
            }

            if (data.GetChargeItem() == null)
            {
                Debug.LogError("charge item is null ");
            }

            // Owned: check texture, owned marker shown, ask button and buy frame hidden. Not
            // owned: cross texture, owned marker hidden, ask button wired to OnAsk, buy frame
            // initialised with the same set data.
            if (Game.GetInventoryManager().GetOtherManager().HasItem(data.GetChargeItem().GetId()))
            {
                icon.SetTex(data.GetChargeItem().GetTexture());
                check.SetTex(TexturesHolder.GetCheckTexture());
                hasObject.SetActiveRecursively(true);
                askButton.gameObject.SetActiveRecursively(false);
                buyChargeFrame.gameObject.SetActiveRecursively(false);
            }
            else
            {
                icon.SetTex(data.GetChargeItem().GetTexture());
                check.SetTex(TexturesHolder.GetCrossTexture());
                hasObject.SetActiveRecursively(false);
                askButton.SetValueChangedDelegate(OnAsk);
                buyChargeFrame.Init(data);
            }

            name.Text = data.GetChargeItem().GetName();
        }

        private void OnAsk(IUIObject btn)
        { 

			// Asking friends needs both an initialised player storage and reachable internet;
			// otherwise the HUD shows a connection error. The panel receives the server friend
			// list and the charge item cast with as, which yields null for any other element type.
			if (Game.StorageManager.PlayerInitialized() && Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
				var ask = (GameObject)Instantiate(PrefabsHolder.GetAskFriendsPanel(), new Vector3(0, 120, -40), Quaternion.identity);
				ask.GetComponent<AskFriendPanel>().Init(new AskFriendPanel.InitData()
				{
					Friends = Singleton<NetworkManager>.GetSingleton(false).GetServerUserManager().GetFriends(),
					Element = data.GetChargeItem() as ChargeStoryCollectionElementData
				});
				ask.GetComponent<AskFriendPanel>().Show(null);
			} else {
				Singleton<HUDPanel>.GetSingleton(false).ShowInternetConnectionError();
			}

        }

        public override void Reset()
        {

        }
    }

    public Controls controls;

    public void Init(StoryCollectionData data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
