/*
 * Holds one day's entry in the daily bonus sequence: the day number, gray and color texture paths,
 * a money type and amount, and a localization key for the day label.
 */
using UnityEngine;

namespace Veltafen.DataResources {
	public class DailyBonusData {

		private int day;
		private string grayTexturePath;
		private string colorTexturePath;

		private MoneyType moneyType;
		private int count;

		private string dayText;

		private Texture2D grayTexture;
		private Texture2D colorTexture;

		public DailyBonusData (int pDay, string pGrayTexturePath, string pColorTexturePath, 
			MoneyType pMoneyType, int pCount, string pDayText) {

			this.day = pDay;
			this.grayTexturePath = pGrayTexturePath;
			this.colorTexturePath = pColorTexturePath;
			this.moneyType = pMoneyType;
			this.count = pCount;

			this.dayText = pDayText;
		}

		public int GetDay() {
			return day;
		}

		/// <summary>
		/// No null check guards this call, so Utils.LoadTexture runs on every call and receives the
		/// cached field by ref; the same holds for the color texture below.
		/// </summary>
		public Texture2D GetGrayTexture() {
			Utils.LoadTexture(ref grayTexture, grayTexturePath);
			return grayTexture;
		}

		public Texture2D GetColorTexture() {
			Utils.LoadTexture(ref colorTexture, colorTexturePath);
			return colorTexture;
		}

		public MoneyType GetMoneyType() {
			return moneyType;
		}

		public int GetCount() {
			return count;
		}

		/// <summary>
		/// Logs the key on every call before localizing it, so the label follows the current
		/// language.
		/// </summary>
		public string GetDayText() {
			Debug.Log ("day text id: " + dayText);
			return Localization.GetText( dayText );
		}
	}
}
