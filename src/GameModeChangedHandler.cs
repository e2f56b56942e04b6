using UnityEngine;
using System;

/// <summary>
/// Passes the new and old game modes, in that order, to the registered action.
/// </summary>
public class GameModeChangedHandler : BaseHandler<Action<GameMode, GameMode>> 
{
	#region Method
	
	public void OnGameModeChanged (GameMode nm, GameMode om)
	{
		if (action != null)
			action(nm, om);
	}
	
	#endregion
}
