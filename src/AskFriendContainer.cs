/*
 * Shows one page of friends inside a scroll-list item. AskFriendPanel creates these containers and
 * passes each one a group of users. The nested Controls hand each user to one FriendView in slot
 * order and clear the slots left over.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

public class AskFriendContainer : MonoBehaviour, IGameObject, IDataView<List<UserData>>
{
    public Controls controls;

    public void Init(List<UserData> data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    public UnityEngine.GameObject GetGameObject()
    {
        return gameObject;
    }

    //-----------------------------------------------------
    //CONTROLS
    //-----------------------------------------------------
    [Serializable]
    public class Controls : BaseViewControls<List<UserData>>
    {
        public FriendView[] views;

        /// <summary>
        /// Fills views by index. With 3 views and 2 users, views 0 and 1 get users 0 and 1 and view
        /// 2 is reset. Users beyond views.Length are not shown.
        /// </summary>
        public override void Init(List<UserData> data, IGameObject parent)
        {
            base.Init(data, parent);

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
            for (int i = 0; i < views.Length; i++)
            {
                views[i].ResetView();
            }
        }
    }
}
