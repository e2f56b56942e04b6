/// <summary>
/// Tab panel contract: initialise from data of type T, report whether initialisation happened, and
/// reset.
/// </summary>
public interface ITabPanel<T>
{
	void Init(T data);

	bool IsInitialized();
	void ResetPanel();
}
