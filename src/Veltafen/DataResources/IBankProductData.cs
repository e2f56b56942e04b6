/*
 * Bank product contract: store id, real price, pack type, best-choice and most-popular flags,
 * stock flag and stock factor.
 */
namespace Veltafen.DataResources
{
	public interface IBankProductData : IBaseMoneyProductData
	{
		string GetStoreId();

		int GetRealPrice();
		MoneyPackType GetPackType();

		bool IsBestChoice();
		bool IsMostPopular();

		bool IsStock();
		int GetStockFactor();

	}
}
