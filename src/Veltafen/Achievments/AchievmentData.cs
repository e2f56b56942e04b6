/*
 * Holds the fixed description of one achievement: its id, localization keys for name and text, an
 * icon path, and its list of ranks. Callers find a rank by its Rank value and ask it to check its
 * conditions. The icon is loaded from its path only when Icon is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Achievments
{
	public class AchievmentData
	{
		String id = null;
		String name = null;
        String text = null;
        Texture2D texture = null;
        String texturePath = null;
        
        List<AchievmentRankData> rankDatas;

        public AchievmentData(String id, String name, String text, String texturePath, List<AchievmentRankData> ranks)
        {
            this.id = id;
            this.name = name;
            this.text = text;
            this.texturePath = texturePath;
            this.rankDatas = ranks;
        }

        /// <summary>
        /// Scans the ranks in order and returns the first whose Rank equals the given value, or
        /// null if none does.
        /// </summary>
        public AchievmentRankData GetRankData(int nextNotOpenedRank)
        {
            
            foreach (AchievmentRankData ard in rankDatas)
            {
                if (ard.Rank == nextNotOpenedRank)
                {

                    return ard;
                }

                
            }

            return null;
        }

        //indexed from 1, range 0 - 5, where 0 - index when not opened
        public bool VerifyRank(int nextNotOpenedRank)
        {
            AchievmentRankData ard = GetRankData(nextNotOpenedRank);

            if (ard != null)
            {
                return ard.VerifyConditions();
            }
            else
            {
                Debug.LogError("Rank " + nextNotOpenedRank + " for achievment " + id + " not founded");
                return false;
            }
        }


        public String Id
        {
            get{ return id; }
        }

        /// <summary>
        /// The stored name is a localization key; each read returns the localized text.
        /// </summary>
        public String Name
        {
            get { return Localization.GetText(name); }
        }

        public String Text
        {
            get { return Localization.GetText(text); }
        }

        public Texture2D Icon
        {
            get {
                // The texture field is passed by reference so Utils.LoadTexture can fill it on
                // first use.
                Utils.LoadTexture(ref texture, texturePath);
                return texture; 
            }
        }

        public List<AchievmentRankData> Ranks
        {
            get {
                return rankDatas;
            }
        }



        /// <summary>
        /// Uses the raw localization keys for the name and text, followed by each rank's own
        /// description.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Achievment: {0}  Name: {1}", id, name);
            s.AppendLine();
            s.AppendFormat("Text: {0}", text);
            s.AppendLine();
            

            foreach (AchievmentRankData ard in rankDatas)
            {
                s.AppendLine(ard.ToString());
            }

            s.AppendLine();
            return s.ToString();
        }
	}
}
