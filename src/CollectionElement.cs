/*
 * Holds a collection element id. GetData looks the element up in the resource manager on every
 * call, and Give only writes a log line.
 */
using Veltafen.DataResources;

public class CollectionElement
{
    private string elementId;

    public CollectionElement(string elementId)
    {
        this.elementId = elementId;
    }

    public string GetElementId()
    {
        return this.elementId;
    }

    public CollectionElementData GetData()
    {
        return Res.GetCollectionDataManager().GetCollectionElementData(this.elementId);
    }

    public void Give()
    {
        UnityEngine.Debug.Log("Give Collection Element");
    }
}
