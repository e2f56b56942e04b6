/// <summary>
/// Help type, contains pair of string id (itemId, materialId) and count (item/material) count.
/// </summary>
public class IdCountPair
{
    /// <summary>
    /// No checks: a new pair has a null id and count 0.
    /// </summary>
    public string id;
    public int count;
}
