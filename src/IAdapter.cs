/// <summary>
/// Generic contract for an object that returns a wrapped object of type T.
/// </summary>
public interface IAdapter<T>
{
	T GetObject();
}
