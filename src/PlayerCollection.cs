/*
 * Holds the player's count for one collection id. It loads that collection's data from resources
 * on the first request and caches it for later calls.
 */
using Veltafen.DataResources;


public class PlayerCollection : IAddable
{
    private string id;
    private int count;
    private CollectionData data;

    public PlayerCollection(string id, int count)
    {
        this.id = id;
        this.count = count;
    }

    public string GetId()
    {
        return id;
    }

    public int GetCount()
    {
        return count;
    }

    public CollectionData GetData()
    {
        if (data == null)
        {
            data = Res.GetCollectionDataManager().GetCollectionData(id);
        }
        return data;
    }

    public void Add(int count)
    {
        this.count += count;
    }

    public void Remove(int count)
    {
        this.count -= count;

        // Removing more than is held clamps the count at zero, so 3 minus 5 gives 0.
        if (this.count < 0)
        {
            this.count = 0;
        }
    }
}
