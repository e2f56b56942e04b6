/*
 * Describes one map location: id, localized name key, type, linked location ids, a scene and
 * texture for each of two modes, unlock cost, required health per rank, reward and progress. The
 * scene and texture returned depend on the game mode, and each mode's texture is loaded lazily and
 * kept once loaded. Rank-based values are delegated to the helper objects passed to the
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Veltafen.DataResources
{
    public class Location {
        int id;
        string nameId;

        List<int> linkedLocations;
        LocationType type;
        string scene;
        string sscene;
        string texturePath;
        string sTexturePath;
        Texture2D texture;
        Texture2D sTexture;

        LocationUnlockInfo unlockInfo;
        LocationHealthRequimentsInfo reqInfo;
        LocationReward reward;
        LocationProgress progress;

        public Location(int id, string nameId, LocationType type, List<int> linkedLocations, string scene, string sscene, 
            string texPath,string sTexPath, LocationUnlockInfo uInfo, LocationHealthRequimentsInfo reqInfo, 
            LocationReward reward, LocationProgress p)
        {
            this.id = id;
            this.nameId = nameId;
            this.type = type;
            this.linkedLocations = linkedLocations;
            this.scene = scene;
            this.sscene = sscene;
            this.texturePath = texPath;
            this.sTexturePath = sTexPath;
            this.unlockInfo = uInfo;
            this.reqInfo = reqInfo;
            this.reward = reward;
            this.progress = p;
        }
             
        public int GetId(){return id;}

        public string GetName(){return Localization.GetText(nameId);}

        public List<int> GetLinkedLocations(){return linkedLocations;}

        /// <summary>
        /// Only GameMode.normal selects the normal scene; every other mode gets the second scene.
        /// </summary>
        public string GetScene(){ return Game.GetGameState().GetGameMode() == GameMode.normal ? scene : sscene; }

        public string GetNormalScene() { return this.scene; }

        public string GetNightmareScene() { return this.sscene; }

        public LocationType GetLocationType() {
            return this.type;
        }

        /// <summary>
        /// Each mode caches its own texture, so switching modes loads the other texture once. Any
        /// mode other than normal or nightmare gets null.
        /// </summary>
        public Texture2D GetTexture(GameMode gm) {
            if(gm == GameMode.normal) {
                if(texture == null) {
                    Debug.Log (" loading texture at path: " + texturePath);
                    Utils.LoadTexture(ref texture, texturePath);
                }
                return texture;
            }
            else if(gm == GameMode.nightmare) {
                if(sTexture == null) {
                    Utils.LoadTexture(ref sTexture, sTexturePath);
                }
                return sTexture;
            }
            return null;
        }
        public LocationUnlockInfo GetUnlockInfo() {
            return unlockInfo;
        }

        /// <summary>
        /// Delegates to the requirements table, which returns 0 for a rank that has no entry.
        /// </summary>
        public int GetReqHealth(LocationRank rank) {
            return reqInfo.GetHealth(rank);
        }

        public LocationReward GetReward() {
            return reward;
        }

        public LocationProgress GetProgress() {
            return progress;
        }
   }
}
