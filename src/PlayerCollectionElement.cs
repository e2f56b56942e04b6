/*
 * Tracks the player's count of one collection element and loads its element data lazily on the
 * first request. Removal clamps the count at zero, so 2 minus 4 leaves 0.
 */
using Veltafen.DataResources;

public class PlayerCollectionElement : IAddable
{
	private string id;
	private int count;
	private CollectionElementData elementData;
	
	public PlayerCollectionElement(string id, int count)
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

	public CollectionElementData GetData()
    {
		if (elementData == null)
        {
			elementData = Res.GetCollectionDataManager().GetCollectionElementData(id);
		}

		return elementData;
    }

	public void Add(int count)
    {
		this.count += count;
    }

	public void Remove(int count)
	{
		this.count -= count;

		if (this.count < 0)
		{
			this.count = 0;
		}
	}
}
