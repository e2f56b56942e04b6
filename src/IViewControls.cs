/// <summary>
/// View controls contract, initialised with data of type T and a parent object, and resettable.
/// </summary>
public interface IViewControls<T>
{
	void Init(T data, IGameObject parent);
	void Reset();
}
