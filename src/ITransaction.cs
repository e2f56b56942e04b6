/// <summary>
/// Paired contracts in which a holder returns a transaction that is applied to a product of type T.
/// </summary>
public interface ITransactionHolder<T>
{
	ITransaction<T> GetTransaction();
}

public interface ITransaction<T>
{
	void Transaction(T product);
}
