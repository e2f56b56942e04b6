namespace Veltafen.DataResources
{
    public interface ISearchableInitData
    {
        /// <summary>
        /// An id with its text for one searchable object.
        /// </summary>
        string GetId();
        string GetText();
    }
}
