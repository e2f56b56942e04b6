/// <summary>
/// Counted item contract: an identifier, the current count, and adding or removing amounts.
/// </summary>
public interface IAddable
{
	string GetId();
	int GetCount();

	void Add(int count);
	void Remove(int count);
}
