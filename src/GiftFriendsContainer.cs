using UnityEngine;
using System.Collections.Generic;
using Veltafen.Data;

[RequireComponent(typeof(UIListItemContainer))]
[AddComponentMenu("Network/Gift Friends Container")]
public class GiftFriendsContainer : MonoBehaviour, IGameObject, IDataView<List<UserData>> {

    public Controls controls;

    public GiftFriendsContainer() : base() { }
	
    /// <summary>
    /// Hands the friend list to the nested controls and passes this component as their parent.
    /// </summary>
    public void Init(List<UserData> data)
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

    [System.Serializable]
    public class Controls : BaseViewControls<List<UserData>>
    {
        public GiftFriendsView[] views;

		public Controls() : base() { }

        public override void Init(List<UserData> data, IGameObject parent)
        {
            base.Init(data, parent);
            // Fills slots in order, one user per view. With 5 views and 3 users, views 0 to 2 show
            // users and views 3 and 4 are reset. Users beyond the number of views are not shown.
            for (int i = 0; i < views.Length; i++)
            {
                if (i < data.Count)
                {
                    views[i].Init(data[i]);
                }
                else
                {
                    views[i].ResetView();
                }
            }
        }

        public override void Reset()
        {
            // Clears every view, whatever data was last passed to Init.
            for (int i = 0; i < views.Length; i++)
            {
                views[i].ResetView();
            }
        }
    }
}
