/*
 * Static methods named after game events and user properties, plus two helpers that keep running
 * totals in PlayerPrefs. Each Track and Set method tests only whether the game runs as the iPhone
 * player, and the block under that test is empty, so these methods never read their arguments.
 * AddPayingAmount and AddTotalTimeInGame are the only members with an effect, and they run on
 * every platform. Each one reads a stored float, adds its argument and writes the sum back under a
 * fixed key. The class has no fields, so calls share state only through PlayerPrefs.
 */
using UnityEngine;

public class BMTBinding
{
    public static void bmtTesting(int version_game, int player_level)
    {
        // Application.platform equals IPhonePlayer only in a built iOS player. In the Unity editor
        // it reports an editor platform even with the iOS build target, so play mode never enters
        // this branch.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// Takes player_level before version_game, the reverse of bmtTesting. Both are int, so a call
    /// with the two swapped still compiles without a warning.
    /// </summary>
    public static void TrackHotOffer(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackHourBonus(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackRestartStory()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// Here price is a float and level_user comes last. The shop methods below take an int price
    /// after player_level.
    /// </summary>
    public static void TrackBuyMoney(string name_packs, int version_game, float price, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The ten pack methods from here down share one order: entry_point, then version_game, then
    /// player_level.
    /// </summary>
    public static void TrackBuyTinyBuxesPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuySmallBuxesPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyMiddleBuxesPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyRoyalBuxesPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyGiantBuxesPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyTinyCoinsPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuySmallCoinsPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyMiddleCoinsPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyRoyalCoinsPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyGiantCoinsPack(string entry_point, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyOffer(string entry_point, string name, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyFood(string entry_point, string name, int version_game,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyPotion(string entry_point, string name, int version_game,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyRoom(string entry_point, string name, int version_game,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The second int is named version_name here, but it sits where the neighbouring shop methods
    /// take version_game.
    /// </summary>
    public static void TrackBuyInstrument(string entry_point, string name, int version_name,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// Of the shop methods with an entry point and a name, this is the only one with a float price.
    /// An int argument converts to float implicitly, but a float passed to the int-priced methods
    /// would not compile.
    /// </summary>
    public static void TrackBuyOfferWithInstrument(string entry_point, string name,
        int version_game, int player_level, float price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyRareItem(string entry_point, string name, int version_game,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyWeapon(string entry_point, string name, int version_game,
        int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackBuyIngredient(string entry_point, string name,
        int version_game, int player_level, int price)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackCountryWithPayment()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The four room-complete methods take identical arguments, and none of them compares time
    /// itself, so the caller alone decides which one applies.
    /// </summary>
    public static void TrackRoomCompleteLess20(string name, float time, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackRoomCompleteLess30(string name, float time, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackRoomCompleteLess60(string name, float time, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackRoomCompleteMore60(string name, float time, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackUseButtonTakeGift(int price, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackReloadPlayers(int price, int level_user)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackUseFood(string name, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackUseBonus(string name, int version_game, int player_level)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// Read-modify-write on the PAYING_AMOUNT key. A missing key reads as 0, so the first call
    /// stores val itself. Example: a stored 4.99 plus val 2.99 gives 7.98. A negative val lowers
    /// the total, since nothing here clamps it.
    /// </summary>
    static public void AddPayingAmount(float val)
    {
        var PayingAmound = PlayerPrefs.GetFloat("PAYING_AMOUNT", 0);
        PayingAmound = PayingAmound + val;
        // SetFloat updates Unity's in-memory PlayerPrefs. The value reaches disk on
        // PlayerPrefs.Save or a normal quit, so a crash before then loses the increment.
        PlayerPrefs.SetFloat("PAYING_AMOUNT", PayingAmound);
    }

    /// <summary>
    /// Same pattern on the TOTAL_TIME_IN_GAME key. A float has a 24-bit significand, so once the
    /// total reaches 16,777,216, adding 1 leaves it unchanged. Smaller increments stop registering
    /// at much lower totals.
    /// </summary>
    static public void AddTotalTimeInGame(float val)
    {
        var TimeInGame = PlayerPrefs.GetFloat("TOTAL_TIME_IN_GAME", 0);
        TimeInGame = TimeInGame + val;
        PlayerPrefs.SetFloat("TOTAL_TIME_IN_GAME", TimeInGame);
    }

    /// <summary>
    /// The enter methods start with roomId, then put player_level before version_game, unlike the
    /// pack methods above.
    /// </summary>
    public static void TrackEnterSearch(int roomId, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackEnterHall(int roomId, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackEnterMap(int roomId, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The tutorial methods take only player_level, then version_game.
    /// </summary>
    public static void TrackStartTutorial(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackTutorialFirstSearch(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackTutorialSecondSearch(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackTutorialCompleteBuyBonusQuest(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackTutorialCollectionCharged(int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The share methods put entry_point first and then player_level before version_game, the
    /// opposite of the TrackBuy…Pack order.
    /// </summary>
    public static void TrackShareFacebook(string entry_point, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackShareTwitter(string entry_point, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void TrackShareMail(string entry_point, int player_level, int version_game)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// The four Set methods take one value each and, like the Track methods, do nothing with it
    /// beyond the iPhone check.
    /// </summary>
    public static void SetNumberOfCoins(int val)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void SetNumberOfBuxes(int val)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void SetAge(int age)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void SetGender(string gender)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
}
