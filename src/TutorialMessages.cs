/// <summary>
/// Both static methods have empty bodies, so calling them has no effect.
/// </summary>
public static class TutorialMessages
{	
	public static void SendInventoryShownMessage()
	{
	}
	
	public static void SendInventoryClosedMessage()
	{
	}
}
