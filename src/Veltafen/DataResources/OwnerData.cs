/*
 * Holds a game owner's id, name and two texture paths, one normal and one nightmare. All four are
 * set once in the constructor and read through plain getters.
 */
namespace Veltafen.DataResources {
    /// <summary>
    /// Data resource representing game owner
    /// </summary>
    public class OwnerData {
        private string id;
        private string name;
        /// <summary>
        /// Only the paths are stored here; no texture is loaded or cached.
        /// </summary>
        private string textureNormalPath;
        private string textureNightmarePath;

        public OwnerData(string id, string name, string texNormalPath, string texNightmarePath) {
            this.id = id;
            this.name = name;
            this.textureNormalPath = texNormalPath;
            this.textureNightmarePath = texNightmarePath;
        }

        public string GetId() {
            return id;
        }

        public string GetName() {
            // The name is returned as stored, with no Localization.GetText lookup.
            return name;
        }

        public string GetTextureNormalPath() {
            return textureNormalPath;
        }

        public string GetTextureNightmarePath() {
            return textureNightmarePath;
        }
    }
}
