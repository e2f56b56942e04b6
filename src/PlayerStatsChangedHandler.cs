/*
 * Forwards a player-stats change to the stored action, if one is set.
 */
using System;
using Veltafen.PlayerAPI;

public class PlayerStatsChangedHandler : BaseHandler<Action<PlayerStatsParam>>
{
	public void OnPlayerStatsChanged(PlayerStatsParam param)
	{
		if (action != null)
			action(param);
	}
}
