/// <summary>
/// Tool contract: a verification check and a call that starts the tool's effect.
/// </summary>
public interface IToolObject
{
	bool Verify();
	void StartEffect();
}
