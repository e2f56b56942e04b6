/*
 * Keeps a single StatsManager across scene loads by destroying any later copy in Awake. URL joins
 * the configured server address with save_info.php.
 */
using UnityEngine;
using System.Xml.Serialization;

[AddComponentMenu("Game/Network/Stats Manager")]
public class StatsManager : Singleton<StatsManager> {
    static readonly string URL = CrSettings.ServerUrl + "save_info.php";

    public StatsManager() {
    }

    /// <summary>
    /// Static, so later instances see that one has already been kept.
    /// </summary>
    static bool started = false;

    void Awake () {
        if (!started) {
            started = true;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
            return;
        }
    }

    public void SendPurchase(string product, int silver, int gold) {

    }

    public void SendPayments(string product, int amount, bool is_gold) {

    }

    public void SendNewLevel() {
    }
}
