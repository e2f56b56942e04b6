/*
 * Picks a random tip id from a fixed list and returns its localized text.
 */
using UnityEngine;
using Veltafen.DataResources;

public class TipsManager {

	private string[] tips_ids = { 
		"tips_001", "tips_002", "tips_003", "tips_004", "tips_005", "tips_006", "tips_007", "tips_008", "tips_009", "tips_010", 
		"tips_011", "tips_012", "tips_013", "tips_014", "tips_015", "tips_016", "tips_017", "tips_018", "tips_019", "tips_020", 
		"tips_021", "tips_022", "tips_023", "tips_024", "tips_025", "tips_026", "tips_027", "tips_028", "tips_029", "tips_030", 
		"tips_031", "tips_032", "tips_033", "tips_034", "tips_035", "tips_036", "tips_037", "tips_038", "tips_039"};

	public string GetRandomTip() {
		// For a non-negative random value, the modulo keeps the index inside the 39 entries; e.g.
		// 80 % 39 = 2.
		int index = Utils.Random.Next () % tips_ids.Length;
		return Veltafen.DataResources.Localization.GetText(tips_ids[index]);
	}

}
