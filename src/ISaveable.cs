/// <summary>
/// Persistence contracts: save, load and a save key, with ISaveable adding a typed saveable value.
/// </summary>
public interface ISaveableObject
{
    void Save();

    void Load();

    string GetSaveKey();
}

public interface ISaveable<T> : ISaveableObject
{
	T GetSaveable();
}
