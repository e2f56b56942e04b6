/*
 * Keeps named integer counters for achievements in a dictionary, reports each increase or set to
 * the achievement manager, and saves and loads them through SaveManager. Load rebuilds the
 * dictionary from the fixed key list at zero and then copies in the saved counts, so saved keys
 * outside that list are dropped. Reading an unknown key adds it at zero. ResetCounters zeros every
 * key present and then calls Game.Save. Only IncreaseCounter and SetCounter notify the achievement
 * manager.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.Achievments
{
    /// <summary>
    /// The class is its own saveable: GetSaveable supplies the data and GetSaveKey supplies the
    /// slot name.
    /// </summary>
    public class GameCountersManager : ISaveableObject, ISaveable<GameCounterSaveData>
    {
        // ключ константы
        public const string AC_MEET_N_PATIENTS = "AC_MEET_N_PATIENTS";
        public const string AC_KILL_N_ENEMIES = "AC_KILL_N_ENEMIES";
        public const string AC_KILL_N_E0001 = "AC_KILL_N_E0001";
        public const string AC_KILL_N_E0002 = "AC_KILL_N_E0002";
        public const string AC_KILL_N_E0003 = "AC_KILL_N_E0003";
        public const string AC_KILL_N_E0004 = "AC_KILL_N_E0004";
        public const string AC_SUCCESS_N_SEARCH = "AC_SUCCESS_N_SEARCH";
        public const string AC_FAIL_N_SEARCH = "AC_FAIL_N_SEARCH";
        public const string AC_FOUNDED_N_COLLECTION_ITEMS = "AC_FOUNDED_N_COLLECTION_ITEMS";
        public const string AC_FOUNDED_N_CHARGE_ITEMS = "AC_FOUNDED_N_CHARGE_ITEMS";
        public const string AC_FOUNDED_N_WEAPONS_ITEMS = "AC_FOUNDED_N_WEAPONS_ITEMS";
        public const string AC_BUY_N_STORE_ITEMS = "AC_BUY_N_STORE_ITEMS";
        public const string AC_BUY_N_TOOLS_ITEMS = "AC_BUY_N_TOOLS_ITEMS";
        public const string AC_USE_N_TOOLS = "AC_USE_N_TOOLS";
        public const string AC_BUY_N_STORE_BONUSES = "AC_BUY_N_STORE_BONUSES";
        public const string AC_BUY_N_STORE_FOODS = "AC_BUY_N_STORE_FOODS";
        public const string AC_CHARGE_N_COLLECTIONS = "AC_CHARGE_N_COLLECTIONS";
        public const string AC_USE_N_CHARGE_ITEMS = "AC_USE_N_CHARGE_ITEMS";
        public const string AC_N_FRIENDS = "AC_N_FRIENDS";
        public const string AC_RECEIVE_N_GIFTS = "AC_RECEIVE_N_GIFTS";
        public const string AC_SEND_N_GIFTS = "AC_SEND_N_GIFTS";
        public const string AC_PLAYER_LEVEL_N = "AC_PLAYER_LEVEL_N";
        public const string AC_RESTORE_N_HEALTH = "AC_RESTORE_N_HEALTH";
        public const string AC_COMPLETE_N_SIDE_QUESTS = "AC_COMPLETE_N_SIDE_QUESTS";
        public const string AC_ADD_N_SILVER = "AC_ADD_N_SILVER";
        public const string AC_HALLWAY_COUNTER = "AC_HALLWAY_COUNTER";
        public const string AC_EVERY_DAY_BONUS_COUNTER = "AC_EVERY_DAY_BONUS_COUNTER";

        // Словарь счетчиров
        private Dictionary<string, int> dCounters;

        public GameCountersManager()
        {
            dCounters = new Dictionary<string, int>();
        }

        /// <summary>
        /// These are the known keys. Load seeds exactly these at zero, so a new counter must be
        /// listed here for its value to survive a reload.
        /// </summary>
        private string[] GetKeys()
        {
            return new string[] {
                AC_MEET_N_PATIENTS,
                AC_KILL_N_ENEMIES,
                AC_KILL_N_E0001,
                AC_KILL_N_E0002,
                AC_KILL_N_E0003,
                AC_KILL_N_E0004,
                AC_SUCCESS_N_SEARCH,
                AC_FAIL_N_SEARCH,
                AC_FOUNDED_N_COLLECTION_ITEMS,
                AC_FOUNDED_N_CHARGE_ITEMS,
                AC_FOUNDED_N_WEAPONS_ITEMS,
                AC_BUY_N_STORE_ITEMS,
                AC_BUY_N_TOOLS_ITEMS,
                AC_USE_N_TOOLS,
                AC_BUY_N_STORE_BONUSES,
                AC_BUY_N_STORE_FOODS,
                AC_CHARGE_N_COLLECTIONS,
                AC_USE_N_CHARGE_ITEMS,
                AC_N_FRIENDS,
                AC_RECEIVE_N_GIFTS,
                AC_SEND_N_GIFTS,
                AC_PLAYER_LEVEL_N,
                AC_RESTORE_N_HEALTH,
                AC_COMPLETE_N_SIDE_QUESTS,
                AC_ADD_N_SILVER,
                AC_HALLWAY_COUNTER,
                AC_EVERY_DAY_BONUS_COUNTER
            };
        }

        public void ResetCounters()
        {
            // сброс всех счетчиков
            Dictionary<string, int> dNewCounters = new Dictionary<string, int>();
            if(dCounters != null)
            {
                foreach(string key in dCounters.Keys)
                {
                    dNewCounters.Add(key, 0);
                }
            }
            dCounters = dNewCounters;
            // Game.Save runs straight after the swap. Unlike SetCounter, no change is reported to
            // the achievement manager.
            Game.Save();
        }

        /// <summary>
        /// c defaults to 1 and is simply added, so a negative c lowers the count. For an unknown
        /// key, calling with 3 stores 3, and a following default call makes it 4.
        /// </summary>
        public void IncreaseCounter(string KEY, int c = 1)
        {
            // увеличение значения счетчика на заданное значение
            if(dCounters.ContainsKey(KEY))
            {
                dCounters[KEY] = dCounters[KEY] + c;
            }
            else
            {
                dCounters.Add(KEY, c);
            }
            // The notification comes after the store, so any read of this counter made in response
            // sees the new value.
            Game.GetAchievmentManager().GameCounterChanged(KEY);
        }

        public void SetCounter(string KEY, int c)
        {
            // установка счетчика на заданное значение
            if(dCounters.ContainsKey(KEY))
            {
                dCounters[KEY] = c;
            }
            else
            {
                dCounters.Add(KEY, c);
            }
            Game.GetAchievmentManager().GameCounterChanged(KEY);
        }

        /// <summary>
        /// Zeros or creates one key without notifying the achievement manager and without saving.
        /// </summary>
        public void ResetCounter(string KEY)
        {
            // сброс счетчика в ноль
            if(dCounters.ContainsKey(KEY))
            {
                dCounters[KEY] = 0;
            }
            else
            {
                dCounters.Add(KEY, 0);
            }
        }

        public int GetCounter(string KEY)
        {
            // возвращает значение счетчика (если счетчика еще нет, то создает его с нулевым начальным значением)
            if(dCounters.ContainsKey(KEY))
            {
                return dCounters[KEY];
            }
            else
            {
                dCounters.Add(KEY, 0);
                return dCounters[KEY];
            }
        }

        public override string ToString()
        {
            StringBuilder sbBuilder = new StringBuilder();
            // Produces one "key : count" line per counter in dictionary enumeration order.
            foreach(string key in dCounters.Keys)
            {
                sbBuilder.AppendFormat("{0} : {1}", key, dCounters[key]);
                sbBuilder.AppendLine();
            }
            return sbBuilder.ToString();
        }

        // Saving
        public GameCounterSaveData GetSaveable()
        {
            GameCounterSaveData saveData = new GameCounterSaveData();
            List<GameCounterSaveInfo> saveList = new List<GameCounterSaveInfo>();
            // Every pair is copied, including keys outside GetKeys.
            foreach(KeyValuePair<string, int> pair in dCounters)
            {
                saveList.Add(new GameCounterSaveInfo() { key = pair.Key, count = pair.Value});
            }
            saveData.saveList = saveList;
            return saveData;
        }

        public void Save()
        {
            SaveManager.Save<GameCounterSaveData>(this);
        }

        // Loading
        public void Load()
        {
            // The saved data is read before rebuilding. A null result or a null list leaves every
            // known key at zero.
            GameCounterSaveData loadData = SaveManager.Load<GameCounterSaveData>(this);

            dCounters = new Dictionary<string, int>();
            foreach(string key in GetKeys())
            {
                dCounters.Add(key, 0);
            }

            if(loadData != null)
            {
                if(loadData.saveList != null)
                {
                    foreach(GameCounterSaveInfo info in loadData.saveList)
                    {
                        // если загруженный из файла счетчик есть среди известных, то грузим значение
                        if(dCounters.ContainsKey(info.key))
                        {
                            dCounters[info.key] = info.count;
                        }
                    }
                }
            }
        }

        public string GetSaveKey()
        {
            // Fixed name this manager reports as its save key.
            return "GAME_COUNTERS_MANAGER";
        }
    }
}
