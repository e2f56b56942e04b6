/// <summary>
/// Contract for anything that can run its own animation without arguments.
/// </summary>
public interface IAnimatable
{
	void Animate();
}
