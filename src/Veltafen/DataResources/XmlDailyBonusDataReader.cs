/*
 * Creates a DailyBonusData from each bonus child and skips other children. Day and count are read
 * as integers, the money type as a MoneyType name or number, and the texture paths and day text
 * key as raw strings. A missing or malformed attribute throws.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class XmlDailyBonusDataReader:IXmlReader<DailyBonusData>
	{
		public XmlDailyBonusDataReader ()
		{
		}
		
		public List<DailyBonusData> Read(XmlNode parent) {
			List<DailyBonusData> ress = new List<DailyBonusData>();
			foreach (XmlNode bonusNode in parent.ChildNodes) {
				if (bonusNode.Name == "bonus") {
					int day = int.Parse(bonusNode.Attributes ["day"].Value);
					string grayTexture = bonusNode.Attributes ["gray_texture"].Value; 
					string colorTexture = bonusNode.Attributes ["color_texture"].Value;
					MoneyType moneyType = (MoneyType)Enum.Parse(typeof(MoneyType), bonusNode.Attributes ["money_type"].Value);
					int count = int.Parse(bonusNode.Attributes ["count"].Value);
					string dayText = bonusNode.Attributes ["day_text"].Value;

					DailyBonusData data = new DailyBonusData(day, grayTexture, colorTexture,
					                                         moneyType, count, dayText);
					ress.Add(data);
				}
			}
			return ress;
		}
	}
}
