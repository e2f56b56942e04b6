/*
 * Holds leaderboard ("top") entries and builds them from XML. TopDataParser reads "all_records"
 * and "player_records" lists under the "records" root into two lists of TopData. TopManager wraps
 * those lists in two TopDataManager instances. Each manager searches its list by location, or by
 * location and user id. SetTop raises or adds the score of an entry and, while the player is
 * initialized, sends it to storage through TopData.WriteRecord. Managers keep a reference to the
 * list they were given, so entries added by SetTop also show up in that list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class TopData
{
    private long userId;
    private int locationId;
    private string userName;
    private int userLevel;
    private int userAvatar;
    private int userCount;
    private int topPosition;

    public TopData(long userId, int locationId, string userName, int userLevel, int userAvatar, int userCount, int topPosition)
    {
        this.userId = userId;
        this.locationId = locationId;
        this.userName = userName;
        this.userLevel = userLevel;
        this.userAvatar = userAvatar;
        this.userCount = userCount;
        this.topPosition = topPosition;
    }

    public long GetUserId()
    {
        return userId;
    }

    public int GetLocationId()
    {
        return locationId;
    }

    public string GetUserName()
    {
        return userName;
    }

    public int GetUserAvatar()
    {
        return userAvatar;
    }

    public int GetUserCount()
    {
        return userCount;
    }

    public void SetUserCount(int c)
    {
        userCount = c;
    }

    public int GetTopPosition()
    {
        return topPosition;
    }

    /// <summary>
    /// Sends the entry only when StorageManager reports the player as initialized; otherwise the
    /// call does nothing.
    /// </summary>
    public void WriteRecord()
    {
        // Отправка данных о локации
        if (Game.StorageManager.PlayerInitialized())
        {
            Game.StorageManager.WriteRecord(userId, userName, locationId, userCount);
        }
    }

    public override string ToString()
    {
        return string.Format("user id: {0} loc id: {1} count: {2} top: {3}", userId, locationId,  userCount, topPosition);
    }
}

// Класс хранящий поиск записей с рейтингом для больших окон
public class TopDataManager
{
    /// <summary>
    /// The list is shared with whoever created the manager, because the constructor stores the
    /// reference as given.
    /// </summary>
    private List<TopData> tops;

    public TopDataManager(List<TopData> tops)
    {
        this.tops = tops;
    }

    /// <summary>
    /// Both location lookups scan in list order, so with several users' entries for the same
    /// location, the first one added is found.
    /// </summary>
    public bool ExistTopForLocation(int location_id)
    {
        foreach (TopData td in tops)
        {
            if (td.GetLocationId() == location_id)
            {
                return true;
            }
        }

        return false;
    }

    public bool ExistTopForLocationAndUserId(int location_id, long userId)
    {
        foreach (TopData td in tops)
        {
            if (td.GetLocationId() == location_id && td.GetUserId() == userId)
            {
                return true;
            }
        }

        return false;
    }

    public TopData GetTopForLocation(int location_id)
    {
        foreach (TopData td in tops)
        {
            if (td.GetLocationId() == location_id)
            {
                return td;
            }
        }

        return null;
    }

    public TopData GetTopForLocationAndUserId(int location_id, long userId)
    {
        foreach (TopData td in tops)
        {
            if (td.GetLocationId() == location_id && td.GetUserId() == userId)
            {
                return td;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps only a higher score. With an existing count of 50, SetTop(id, loc, 40) changes
    /// nothing, while SetTop(id, loc, 60) stores 60 and writes it. Equal counts are not written
    /// again. When no entry exists for this user and location, a new one is always added and
    /// written, whatever the count.
    /// </summary>
    public void SetTop(long userId, int location_id, int count)
    {
        if (ExistTopForLocationAndUserId(location_id, userId))
        {
            Debug.Log("Set Top 1");
            TopData data = GetTopForLocationAndUserId(location_id, userId);
            if (data.GetUserCount() < count)
            {
                data.SetUserCount(count);
                data.WriteRecord(); // запись на соревнации
            }
        }
        else
        {
            Debug.Log("Set Top 2");
            // The name, level and avatar always come from the current player stats, even when
            // userId is a different user. The top position starts at 1000.
            TopData td = new TopData(userId, location_id, Game.GetPlayerStats().GetName(), Game.GetPlayerStats().GetLevel(), Game.GetPlayerStats().GetAvatar(), count, 1000);
            tops.Add(td);
            td.WriteRecord(); // запись на соревнации
        }
    }

    /// <summary>
    /// One line per entry, each ended with Environment.NewLine; an empty list gives an empty
    /// string.
    /// </summary>
    public override string ToString()
    {
        string s = string.Empty;
        foreach (TopData td in tops)
        {
            s += (td.ToString() + Environment.NewLine);
        }
        return s;
    }
}

// Класс хранящий поиск записей с рейтингом для больших окон
public class TopManager
{
    private TopDataManager allUsersTopManager;
    private TopDataManager playerTopManager;

    /// <summary>
    /// The two managers stay separate; AllTopInfo reads the all-users one, and
    /// PlayerCurrentScoreView reads the player one.
    /// </summary>
    public TopManager(List<TopData> allTops, List<TopData> playerTops)
    {
        allUsersTopManager = new TopDataManager(allTops);
        playerTopManager = new TopDataManager(playerTops);
    }

    public TopDataManager GetAllUsersTopManager()
    {
        return allUsersTopManager;
    }

    public TopDataManager GetPlayerTopManager()
    {
        return playerTopManager;
    }
}

public class TopDataParser
{
    public TopDataParser()
    { }

    /// <summary>
    /// Both record lists are parsed the same way and only their target list differs. Nodes with
    /// other names at any level are skipped. When nothing matches, the result holds two empty
    /// managers.
    /// </summary>
    public TopManager GetManager(string xml)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, XmlDocument does not fetch external DTDs or entities named in the
        // input.
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        List<TopData> allUsersList = new List<TopData>();
        List<TopData> playerList = new List<TopData>();

        // doc.ChildNodes holds the top-level nodes, so only a "records" element at document level
        // is read.
        foreach (XmlNode node in doc.ChildNodes)
        {
            if (node.Name == "records")
            {
                foreach (XmlNode record_node in node.ChildNodes)
                {
                    // === Обработка списка с рекодами "для всех пользователей" ===
                    if (record_node.Name == "all_records")
                    {
                        foreach (XmlNode top_node in record_node.ChildNodes)
                        {
                            if (top_node.Name == "record")
                            {
                                // user_id is read through the Attributes indexer and long.Parse. A
                                // missing attribute or a value that is not a number throws, and
                                // the whole parse fails.
                                long userId = long.Parse(top_node.Attributes["user_id"].Value);
                                int locationId = top_node.GetIntAttribute("location_id");
                                string userName = top_node.GetStringAttribute("user_name");
                                int userLevel = top_node.GetIntAttribute("user_level");
                                int userAvatar = top_node.GetIntAttribute("user_avatar");
                                int userCount = top_node.GetIntAttribute("user_count");
                                int topPosition = top_node.GetIntAttribute("top_position");

                                allUsersList.Add(new TopData(userId, locationId, userName, userLevel, userAvatar, userCount, topPosition));
                            }
                        }
                    }

                    // === Обработка списка с рекодами "для игроков" ===
                    if (record_node.Name == "player_records")
                    {
                        foreach (XmlNode top_node in record_node.ChildNodes)
                        {
                            if (top_node.Name == "record")
                            {
                                long userId = long.Parse(top_node.Attributes["user_id"].Value);
                                int locationId = top_node.GetIntAttribute("location_id");
                                string userName = top_node.GetStringAttribute("user_name");
                                int userLevel = top_node.GetIntAttribute("user_level");
                                int userAvatar = top_node.GetIntAttribute("user_avatar");
                                int userCount = top_node.GetIntAttribute("user_count");
                                int topPosition = top_node.GetIntAttribute("top_position");

                                playerList.Add(new TopData(userId, locationId, userName, userLevel, userAvatar, userCount, topPosition));
                            }
                        }
                    }
                }
            }
        }

        return new TopManager(allUsersList, playerList);
    }
}
