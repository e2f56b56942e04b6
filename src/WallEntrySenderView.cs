/*
 * Shows a sender's name and avatar texture. It can be filled from a UserData, where null clears
 * the view, or directly from the name and avatar fields stored on a wall entry, which needs no
 * user lookup.
 */
using System;
using Veltafen.Network;
using UnityEngine;

[AddComponentMenu("Network/Wall/Wall Entry Sender View")]
public class WallEntrySenderView : MonoBehaviour, IGameObject, IDataView<Veltafen.Data.UserData>
{
    [Serializable]
    public class Controls : IViewControls<Veltafen.Data.UserData>
    {
        public SpriteText playerName;
        public SpriteBase playerIcon;

        public void Init(Veltafen.Data.UserData data, IGameObject parent)
        {
            if (data != null)
            {
                this.playerName.Text = data.GetName();
                this.playerIcon.SetTex(Veltafen.DataResources.Res.GetAvaManager().GetTexture(data.GetAvatarId()));   
            }
            else
            {
                // A missing user clears the name and sets a transparent icon instead of leaving
                // the previous content in place.
                Reset();
            }
        }

        /// <summary>
        /// Reads the name and avatar cached on the entry; the entry must be non-null.
        /// </summary>
        public void Init(IWallEntry wallEntry)
        {
            this.playerName.Text = wallEntry.GetSenderName();
            this.playerIcon.SetTex(Veltafen.DataResources.Res.GetAvaManager().GetTexture(wallEntry.GetSenderAvatar()));
        }
	
		public void Reset()
        {
            this.playerName.Text = String.Empty;
            this.playerIcon.SetTexture(TexturesHolder.GetTransparentTexture());
        }
    }

    public Controls controls;

    public void Init(Veltafen.Data.UserData data)
    {
        this.controls.Init(data, this);
    }

    public void Init(IWallEntry we)
    {
        this.controls.Init(we);
    }

    public void ResetView()
    {
        this.controls.Reset();
    }

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }
}
