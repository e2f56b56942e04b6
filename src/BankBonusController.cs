using System;
using UnityEngine;

/// <summary>
/// The bank bonus: for 48 hours from the player's first start, the large, very large and giant
/// packs give extra gold or silver (IAManager, the store items). The start is saved under
/// BANK_BONUS_START_DATE.
/// </summary>
public class BankBonusController : Singleton<BankBonusController>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private const string DATE_KEY = "BANK_BONUS_START_DATE";
    private const double BONUS_HOURS = 48;

    public bool BankBonusIsValid()
    {
        if (!SaveManager.HasKey(DATE_KEY))
        {
            SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture), true);
        }
        DateTime start = DateTime.Parse(SaveManager.GetString(DATE_KEY, string.Empty), System.Globalization.CultureInfo.InvariantCulture);
        return (DateTime.Now - start).TotalHours < BONUS_HOURS;
    }
}
