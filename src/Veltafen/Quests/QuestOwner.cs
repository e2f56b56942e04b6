/*
 * Describes a quest owner and supplies the portrait that fits the current game mode. The
 * constructor copies the name and both texture paths from OwnerData once. GetTexture loads each
 * texture on first need and caches the two separately.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Quests
{
    public class QuestOwner : INamedTexture
    {
        private string id;
        private string textureNormalPath;
        private string textureNightmarePath;
        private string name;
        
        private Texture2D textureNormal;
        private Texture2D textureNightmare;

        public QuestOwner(string id)
        {
            this.id = id;

            OwnerData data = Res.GetQuestInfoResourceManager().GetOwner(id);

            this.textureNormalPath = data.GetTextureNormalPath();
            this.textureNightmarePath = data.GetTextureNightmarePath();
            // The name is kept as given and is not passed through Localization here.
            this.name = data.GetName();
        }

        public string GetId()
        {
            return this.id;
        }

        public string GetName()
        {
            return this.name;
        }

        public Texture2D GetTexture()
        {
            // With no game state the normal texture is used. For a mode other than normal or
            // nightmare, textureNormal is returned as it stands, which stays null until a
            // normal-mode call has loaded it.
            if (Game.GetGameState() != null)
            {
                if (Game.GetGameState().GetGameMode() == GameMode.normal)
                {
                    if(textureNormal == null)
                    {
                        Utils.LoadTexture(ref textureNormal, textureNormalPath);
                    }
                    return textureNormal;
                }
                if (Game.GetGameState().GetGameMode() == GameMode.nightmare)
                {
                    if(textureNightmare == null)
                    {
                        Utils.LoadTexture(ref textureNightmare, textureNightmarePath);
                    }
                    return textureNightmare;
                }
            }
            else
            {
                if(textureNormal == null)
                {
                    Utils.LoadTexture(ref textureNormal, textureNormalPath);
                }
                return textureNormal;
            }
            return textureNormal;
        }
    }
}
