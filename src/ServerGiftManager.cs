/*
 * Polls the server for gifts addressed to the local player. Start makes the object persistent,
 * guarded by a static flag, and only then launches a coroutine. Every 20 seconds, once the player
 * is initialized, that coroutine posts the player id and parses the XML reply into ServerGiftData
 * objects. These are handed to CorShowGifts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ServerGiftManager : Singleton<ServerGiftManager>
{
    private static bool created = false;
    
    private void Start()
    {
        // When MakePersistent returns false, this instance starts no polling coroutine.
        if (ObjectUtils.MakePersistent(gameObject, ref created))
        {
            StartCoroutine(CorGetServerGifts());
        }
    }

    IEnumerator CorGetServerGifts()
    {
           Debug.Log("NETWORK MANAGER : CorGetServerGits");
        while (true)
        {
            // The wait comes first, so the first request goes out 20 seconds after Start; a player
            // who is not yet initialized just skips that cycle.
            yield return new WaitForSeconds(20);
            if (Game.StorageManager.PlayerInitialized())
            {
                WWWForm form = new WWWForm();
                var id = Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId();
                form.AddField("id", (int)id);
                Debug.Log("try get gifts for player: " + id);
                WWW www = new WWW(CrSettings.ServerUrl + "server_gift.php", form);
                yield return www;
                if (www.error == null)
                {
                    StartCoroutine(CorShowGifts(GetGiftsFromXml(www.text)));
                }
                else
                {
                    Debug.Log("server request gift error");
                }
            }
        }
    }

    IEnumerator CorShowGifts(List<ServerGiftData> gifts)
    {
        foreach (var g in gifts)
        {
        }
        yield break;
    }

    private List<ServerGiftData> GetGiftsFromXml(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps the parser from fetching any external resources that the text
        // references.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        var listToReturn = new List<ServerGiftData>();
        // Only a top-level server_gifts element is read, and inside it only gift children; other
        // nodes are skipped. For example, server_gifts with two gift elements yields a list of
        // two.
        foreach (XmlNode node in xmlDoc.ChildNodes)
        {
            if (node.Name == "server_gifts")
            {
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    if (node2.Name == "gift")
                    {
                        var id = node2.GetStringAttribute("gift_id");
                        var type = node2.GetStringAttribute("gift_type");
                        int count = node2.GetIntAttribute("count");
                        string message = node2.GetStringAttribute("gift_message");
                        listToReturn.Add(new ServerGiftData() { GiftId = id, GiftType = type, GiftCount = count, GiftMessage = message });
                    }
                }
            }
        }
        
        return listToReturn;
    }
}

public class ServerGiftData
{
    public string GiftId {get; set; }
    public string GiftType { get; set; }
    public int GiftCount { get; set; }
    public string GiftMessage { get; set; }
}
