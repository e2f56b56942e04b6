/*
 * Holds one journal entry's id, name, text, texture path and page, all set once by the
 * constructor. Name and text go through Localization.GetText on each read and are not returned as
 * stored. The texture is loaded through Utils.LoadTexture only when first asked for.
 */
using UnityEngine;

namespace Veltafen.DataResources {
    /// <summary>
    /// Data resource representing one journal entry
    /// </summary>
    public class JournalEntryData {
        private string id;
        private string name;
        private string texturePath;
        private string text;
        private int page;
        private Texture2D tex;

        public JournalEntryData(string id, string name, string texturePath, string text, int pg) {
            this.id = id;
            this.name = name;
            this.texturePath = texturePath;
            this.text = text;
            this.page = pg;
        }

        public string GetId() {
            return id;
        }

        public string GetName() {
            return Localization.GetText(name);
        }

        public string GetTexturePath() {
            return texturePath;
        }

        public string GetText() {
            return Localization.GetText(text);
        }

        public int GetPage() {
            return page;
        }

        public Texture2D GetTexture() {
            // tex starts null, so the first call loads it. If the load leaves tex null, every
            // later call tries again.
            if (tex == null) {
                Utils.LoadTexture(ref tex, GetTexturePath());
            }
            return tex;
        }
    }
}
