/*
 * Journal entry that keeps its id and text and loads its texture from a path on first request.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Quests
{ 
    
    public class JournalEntry : IJournalEntry
    {
        private string id;
        private string text;
        private string texturePath;

        private Texture2D texture; 

        public JournalEntry(string id, string txt, string tPath) 
        {
            this.id = id;
            text = txt;
            texturePath = tPath;
        }
    

        public string GetId() 
        {
            return id;
        }


        public string GetText() 
        {
            return text;
        }

        /// <summary>
        /// Utils.LoadTexture is called only while the cached texture is null, so a load that leaves
        /// it null is tried again on the next call.
        /// </summary>
        public Texture2D GetTexture() 
        {
            if(texture == null)
            {
                Utils.LoadTexture(ref texture, texturePath);
            }
            return texture;
        }
    }
}
