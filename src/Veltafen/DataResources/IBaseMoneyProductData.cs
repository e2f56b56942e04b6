/*
 * Money product contract: money type, base count, addition, total count and ids.
 */
namespace Veltafen.DataResources
{
	public interface IBaseMoneyProductData
	{
		MoneyType GetMoneyType();
		int GetBaseCount();
		int GetAddition();
		int GetTotalCount();

		string GetId();
		string GetStoreId();
	}
}
