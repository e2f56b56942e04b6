/// <summary>
/// Singleton-derived store manager holding only a private static started flag.
/// </summary>
public class StoreManager : Singleton<StoreManager> {
	private static bool started;
}
