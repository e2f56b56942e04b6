/*
 * Abstract ITransaction over IBaseMoneyProductData; subclasses define what Transaction does with a
 * given product.
 */
using Veltafen.DataResources;

public abstract class BankTransaction : ITransaction<IBaseMoneyProductData>
{
    public abstract void Transaction(IBaseMoneyProductData product);
	
}
