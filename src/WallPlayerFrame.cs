/*
 * Shows a user's name, level and avatar in the wall header. Null data leaves the previous values
 * in place, and Reset blanks all three.
 */
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;


[AddComponentMenu("Network/Wall/Wall Player Frame")]
public class WallPlayerFrame : MonoBehaviour, IGameObject, IDataView<UserData>
{
    [System.Serializable]
    public class Controls : IViewControls<UserData>
    {
        public SpriteText playerName;
        public SpriteText playerLevel;
        public SpriteBase playerIcon;

        private UserData data;
        private IGameObject parent;

        public void Init(UserData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // No else branch, so a null user keeps whatever the frame showed before; call Reset to
            // clear it.
            if (data != null)
            {
                playerName.Text = GetVerifiedName(data.GetName());
                playerLevel.Text = data.GetLevel().ToString();
                playerIcon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
            }
        }

        /// <summary>
        /// Trims the name and keeps at most ten characters. Example: "  abcdefghijklm " becomes
        /// "abcdefghij". Null or empty input gives an empty string, and so does a name of only
        /// spaces, because it is empty after trimming.
        /// </summary>
        private string GetVerifiedName(string nm)
        {
            if (string.IsNullOrEmpty(nm))
                return string.Empty;

            if (nm.Trim().Length > 10)
                return nm.Trim().Substring(0, 10);

            return nm.Trim();
        }

        public void Reset()
        {
            playerName.Text = string.Empty;
            playerLevel.Text = string.Empty;
            playerIcon.SetTex(TexturesHolder.GetTransparentTexture());
        }
    }



    public Controls controls;

    public void Init(UserData data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }


    #region IGameObject methods

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    #endregion

}
