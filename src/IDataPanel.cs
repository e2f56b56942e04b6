/// <summary>
/// Panel contract: fill the panel from data of type T, then reset it.
/// </summary>
public interface IDataPanel<T>
{
	void Init(T data);
	void ResetPanel();
}
