/*
 * Stores two flags as integers through SaveManager, writing 1 for true and 0 for false and reading
 * with 0 as the default.
 */
using UnityEngine;

public class LocalSaver
{
    public static bool IsNameTyped()
    {
        int value = 0;
        value = SaveManager.GetInt("NAME_TYPED", 0);
        return value != 0;
    }

    public static void SetNameTyped(bool typed)
    {
        if (typed)
            SaveManager.SetInt("NAME_TYPED", 1);
        else
            SaveManager.SetInt("NAME_TYPED", 0);
    }
    
    /// <summary>
    /// The sense is inverted: 0 or an unwritten key means a first purchase, so
    /// SetNotFirstPurchase(true) makes this return false.
    /// </summary>
    public static bool IsFirstPurchase()
    {
        int value = SaveManager.GetInt("MAT_FIRST_PURCHASE", 0);
        return value == 0;
    }

    public static void SetNotFirstPurchase(bool st)
    {
        if (st)
            SaveManager.SetInt("MAT_FIRST_PURCHASE", 1);
        else
            SaveManager.SetInt("MAT_FIRST_PURCHASE", 0);
    }

    
}
