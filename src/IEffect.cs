/// <summary>
/// Effect contract: configure it with data of type T, then emit it.
/// </summary>
public interface IEffect<T>
{
	void Init(T data);
	void Emit();
}
