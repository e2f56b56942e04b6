/// <summary>
/// Searchable object contract: an active check, activation, taking the object, and its id.
/// </summary>
public interface ISearchable
{
	bool IsActive();
	void Activate();
    void Take();
	string GetId();
}
