/*
 * Reads gifts from server XML and keeps them in memory. GiftsParser turns each gift element into a
 * GiftData, which resolves its item id through the collection resource manager when it is built.
 * GiftManager holds the current list that the gift panels read and trim.
 */
using Veltafen.DataResources;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.Network
{
	public class GiftData
	{
	    private long id;
	    private long sender;
	    private long receiver;
	    private int count;
	    private DateTime date;
	    private ICollectionInfo item;
	    
	    public GiftData(long id, long sender, long receiver, int count, String dateStr, string itemId)
	        : base()
	    {
	        this.id = id;
	        this.sender = sender;
	        this.receiver = receiver;
	        this.count = count;
	        // DateTime.Parse follows the current culture; a string it can't read throws
	        // FormatException, which stops the whole parse.
	        this.date = DateTime.Parse(dateStr);
	        this.item = Game.GetCollectionResourceManager().GetCollectionOrElement(itemId);

	    }

	    public long GetId()
	    {
	        return this.id;
	    }
	    
	    public long GetSenderId()
	    {
	        return this.sender;
	    }
	    
	    public long GetReceiverId()
	    {
	        return this.receiver;
	    }
	    
	    public int GetCount()
	    {
	        return this.count;
	    }
	        
	    public DateTime GetDate()
	    {
	        return this.date;
	    }
	    
	    public ICollectionInfo GetItem()
	    {
	        return this.item;
	    }
	}

	public class GiftManager
	{
	    private List<GiftData> gifts;
	    
	    public GiftManager(List<GiftData> gifts)
	    {
	        // The list is stored as given. GetGifts returns that same list, so RemoveGift changes
	        // are visible to every holder, while RemoveAll swaps in a new list and old references
	        // keep the old entries.
	        this.gifts = gifts;
	    }

	    public List<GiftData> GetGifts()
	    {
	        return this.gifts;
	    }
	    
	    public void SetGifts(List<GiftData> gifts)
	    {
	        this.gifts = gifts;
	    }

	    public void RemoveGift(long id)
	    {
	        // Matches are collected first, because removing from a List during its own foreach
	        // throws InvalidOperationException.
	        var toRemove = new List<GiftData>();
	        foreach (var g in this.gifts)
	        {
	            if (g.GetId() == id)
	            {
	                toRemove.Add(g);
	            }
	        }

	        foreach (var gg in toRemove)
	        {
	            this.gifts.Remove(gg);
	        }
	    }
	    
	    public void RemoveAll()
	    {
	        this.gifts = new List<GiftData>();
	    }
	}

	public class GiftsParser
	{
	    public GiftsParser() {
	    }

	    public List<GiftData> GetData(string xml) {
	        var list = new List<GiftData>();
	        var doc = new XmlDocument();
	        // With no resolver, external DTDs and entities in the XML are not fetched.
	        doc.XmlResolver = null;
	        doc.LoadXml(xml);

	        // Only direct gift children of a top-level gifts element are read. A missing attribute
	        // makes .Value throw NullReferenceException, and a non-numeric one makes Convert throw
	        // FormatException.
	        foreach (XmlNode node in doc.ChildNodes) {
	            if (node.Name == "gifts") {
	                foreach (XmlNode gNode in node.ChildNodes) {
	                    if (gNode.Name == "gift") {
	                        var id = Convert.ToInt64(gNode.Attributes["id"].Value);
	                        var sender = Convert.ToInt64(gNode.Attributes["sender"].Value);
	                        var receiver = Convert.ToInt64(gNode.Attributes["receiver"].Value);
	                        var count = Convert.ToInt32(gNode.Attributes["count"].Value);
	                        var date = gNode.Attributes["date"].Value;
	                        var item = gNode.Attributes["item"].Value;
	                        list.Add(new GiftData(id, sender, receiver, count, date, item));
	                    }
	                }
	            }
	        }
	        return list;
	    }
	}
}
