/*
 * Hands out textures from the Resources folder through static getters, most of them backed by
 * their own static field that all callers share. Most getters pass their field by reference to
 * Utils.LoadTexture with a fixed path and then return the field. A few load directly with
 * Resources.Load and cache the result when the field is null. The medal getters pick a field and
 * path by rank, and GetTexture loads an arbitrary path without caching.
 */
using UnityEngine;

public class TexturesHolder
{
	/// <summary>
	/// These fields are filled lazily by their getters and stay null until the first call.
	/// </summary>
	private static Texture2D silverTexture;
	private static Texture2D goldTexture;
	private static Texture2D bankSlotBestChoiceTexture;
	private static Texture2D bankSlotMostPopularTexture;
	private static Texture2D bankSlotStockPriceBackgroundTexture;
	private static Texture2D bankSlotStockRedSign;
	private static Texture2D bankSlotPhioletSign;
	private static Texture2D ceRedTexture;
	private static Texture2D ceGreenTexture;
	private static Texture2D exp2;
	private static Texture2D ch_green;
	private static Texture2D ch_red;
	private static Texture2D am00;
	private static Texture2D am01;
	private static Texture2D am02;
	private static Texture2D am03;
	private static Texture2D am04;
	private static Texture2D am05;
	private static Texture2D amb01;
	private static Texture2D amb02;
	private static Texture2D amb03;
	private static Texture2D amb04;
	private static Texture2D amb05;
	private static Texture2D transparentTexture = null;
	private static Texture2D lockTex;
	private static Texture2D m1Tex;
	private static Texture2D m2Tex;
	private static Texture2D gold2Tex;
	private static Texture2D recordPan;
	private static Texture2D healthTexture;
	private static Texture2D expTexture;
	private static Texture2D checkTexture;
	private static Texture2D crossTexture;

	/// <summary>
	/// Utils.LoadTexture is called on every invocation, and the getter relies on it to fill m1Tex
	/// by reference before returning.
	/// </summary>
	public static Texture2D GetM1Texture()
	{
		Utils.LoadTexture(ref m1Tex, "Textures/m_1");
		return m1Tex;
	}

	public static Texture2D GetM2Texture()
	{
		Utils.LoadTexture(ref m2Tex, "Textures/m_2");
		return m2Tex;
	}

	public static Texture2D GetLockTexture()
	{
		Utils.LoadTexture(ref lockTex, "Textures/Lock");
		return lockTex;
	}

	public static Texture2D GetBankSlotBestChoiceTexture()
	{
		Utils.LoadTexture(ref bankSlotBestChoiceTexture, "Textures/Bank/b004");
		return bankSlotBestChoiceTexture;
	}

	public static Texture2D GetBankSlotMostPopularTexture()
	{
		Utils.LoadTexture(ref bankSlotMostPopularTexture, "Textures/Bank/b005");
		return bankSlotMostPopularTexture;
	}

	public static Texture2D GetBankSlotStockPriceBackgroundTexture()
	{
		Utils.LoadTexture(ref bankSlotStockPriceBackgroundTexture, "Textures/Bank/b006");
		return bankSlotStockPriceBackgroundTexture;
	}

	public static Texture2D GetBankSlotStockRedSignTexture()
	{
		Utils.LoadTexture(ref bankSlotStockRedSign, "Textures/Bank/b009");
		return bankSlotStockRedSign;
	}

	public static Texture2D GetBankSlotStockPhioletSignTexture()
	{
		Utils.LoadTexture(ref bankSlotPhioletSign, "Textures/Bank/b010");
		return bankSlotPhioletSign;
	}

	public static Texture2D GetTransparentTexture()
	{
		// Unity's overloaded null comparison also treats a destroyed texture as null, so the
		// texture would be loaded again. If Resources.Load finds nothing, it returns null, and the
		// next call tries again.
		if (transparentTexture == null)
		{
			// Resources.Load returns Object, so the cast to Texture2D is required. The type
			// argument limits the search to textures.
			transparentTexture = (Texture2D)Resources.Load("Textures/TransparentTexture", typeof(Texture2D));
		}
		
		return transparentTexture;
	}
	
	public static Texture2D GetSilverTexture()
	{
		if (silverTexture == null)
		{
			silverTexture = (Texture2D)Resources.Load("Textures/silver_new", typeof(Texture2D));
		}
		return silverTexture;
	}

	public static Texture2D GetGoldTexture()
	{
		if (goldTexture == null)
		{
			goldTexture = (Texture2D)Resources.Load("Textures/gold_new", typeof(Texture2D));
		}
		return goldTexture;
	}

	public static Texture2D GetGold2Texture()
	{
		if (gold2Tex == null)
		{
			gold2Tex = (Texture2D)Resources.Load("Textures/gold2", typeof(Texture2D));
		}
		return gold2Tex;
	}

	public static Texture2D GetRecordPanTexture()
	{
		if (recordPan == null)
		{
			recordPan = (Texture2D)Resources.Load("Textures/RecordPan", typeof(Texture2D));
		}
		return recordPan;
	}

	public static Texture2D GetCeRedTexture()
	{
		// Unlike most getters, this one skips Utils.LoadTexture entirely once ceRedTexture holds a
		// texture.
		if (ceRedTexture == null)
		{
			Utils.LoadTexture(ref ceRedTexture, "Textures/_red");
		}
		return ceRedTexture;
	}

	public static Texture2D GetCeGreenTexture()
	{
		if (ceGreenTexture == null)
		{
			Utils.LoadTexture(ref ceGreenTexture, "Textures/_green");
		}
		return ceGreenTexture;
	}

	public static Texture2D GetHealthTexture()
	{
		Utils.LoadTexture(ref healthTexture, "Textures/Icons/_health");
		return healthTexture;
	}

	public static Texture2D GetExpTexture()
	{
		Utils.LoadTexture(ref expTexture, "Textures/Icons/_experience");
		return expTexture;
	}

	public static Texture2D GetCheckTexture()
	{
		Utils.LoadTexture(ref checkTexture, "Textures/check");
		return checkTexture;
	}
	
	public static Texture2D GetCrossTexture()
	{
		Utils.LoadTexture(ref crossTexture, "Textures/cross");
		return crossTexture;
	}

	/// <summary>
	/// This loads the same path as GetExpTexture but into the separate exp2 field, so each getter
	/// holds its own reference.
	/// </summary>
	public static Texture2D GetExp2Texture()
	{
		Utils.LoadTexture(ref exp2, "Textures/Icons/_experience");
		return exp2;
	}

	/// <summary>
	/// This is the property form of the other getters: each read calls Utils.LoadTexture with
	/// ch_green and returns it.
	/// </summary>
	public static Texture2D CH_GREEN
	{
		get
		{
			Utils.LoadTexture(ref ch_green, "Textures/CH_GREEN");
			return ch_green;
		}
	}

	public static Texture2D CH_RED
	{
		get
		{
			Utils.LoadTexture(ref ch_red, "Textures/CH_RED");
			return ch_red;
		}
	}

	/// <summary>
	/// Ranks 0 to 5 map to AM00 to AM05, each cached in its own field. Any other rank, such as 6 or
	/// -1, returns null.
	/// </summary>
	public static Texture2D GetAchievmentMedalTexture(int rank)
	{
		switch (rank)
		{
		case 0:
			Utils.LoadTexture(ref am00, "Textures/AM00");
			return am00;
		case 1:
			Utils.LoadTexture(ref am01, "Textures/AM01");
			return am01;
		case 2:
			Utils.LoadTexture(ref am02, "Textures/AM02");
			return am02;
		case 3:
			Utils.LoadTexture(ref am03, "Textures/AM03");
			return am03;
		case 4:
			Utils.LoadTexture(ref am04, "Textures/AM04");
			return am04;
		case 5:
			Utils.LoadTexture(ref am05, "Textures/AM05");
			return am05;
		default:
			return null;
		}
	}

	/// <summary>
	/// Only ranks 1 to 5 have reward medals. Rank 0 or any out-of-range rank gets the transparent
	/// texture rather than null; for example, rank 0 returns GetTransparentTexture().
	/// </summary>
	public static Texture2D GetAchievmentRewardMedalTexture(int rank)
	{
		switch (rank)
		{
		case 1:
			Utils.LoadTexture(ref amb01, "Textures/AMB01");
			return amb01;
		case 2:
			Utils.LoadTexture(ref amb02, "Textures/AMB02");
			return amb02;
		case 3:
			Utils.LoadTexture(ref amb03, "Textures/AMB03");
			return amb03;
		case 4:
			Utils.LoadTexture(ref amb04, "Textures/AMB04");
			return amb04;
		case 5:
			Utils.LoadTexture(ref amb05, "Textures/AMB05");
			return amb05;
		default:
			return GetTransparentTexture();
		}
	}

	/// <summary>
	/// Each call starts from a fresh null local, so nothing is cached here and every call goes
	/// through Utils.LoadTexture again.
	/// </summary>
	public static Texture2D GetTexture(string path)
	{
		Texture2D textureValue = null;
		Utils.LoadTexture(ref textureValue, path);
		return textureValue;
	}
}
