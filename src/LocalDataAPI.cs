/*
 * Declares a single private method whose body is empty, so the class does nothing.
 */
using Veltafen.Data;

public class LocalDataAPI {
	private void CreateRecordsManager()
	{
	}
}
