/*
 * Effect contracts: a value and a tag, with IEffectData adding a typed id.
 */
namespace Veltafen.DataResources
{
	public interface IEffectValue
	{
		int GetValue();
		int GetTag();
	}

	public interface IEffectData<T> : IEffectValue
	{
		T GetId();
	}
}
