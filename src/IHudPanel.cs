/// <summary>
/// HUD panel contract: Show and Hide from IPanel plus initialisation from data of type T.
/// </summary>
public interface IHudPanel<T> : IPanel
{
	void Init(T initData);
}
