/*
 * Holds the local player and answers user lookups only for that player, first copying the name,
 * level and avatar from the current player stats into it.
 */
using Veltafen.Data;

namespace Brimeno
{
	public class LocalUserDataManager : IUserDataManager {
		private UserData player;

		public LocalUserDataManager(UserData player)
		{
			this.player = player;
		}

		public LocalUserDataManager()
		{
			player = null;
		}

		public long GetPlayerId()
		{
			// With no player set, the id falls back to 1.
			if (player == null) return 1;
			return player.GetId();
		}

		public void SetPlayer(UserData p)
		{
			player = p;
		}

		public UserData GetUser(long id)
		{
            if (id == GetPlayerId() && player != null) {
            	if (player.GetName() != Game.GetPlayerStats().GetName()) {
                    player.SetName(Game.GetPlayerStats().GetName());
                }
            	if (player.GetLevel() != Game.GetPlayerStats().GetLevel()) {
                    player.SetLevel(Game.GetPlayerStats().GetLevel());
                }
            	if (player.GetAvatarId() != Game.GetPlayerStats().GetAvatar()) {
                    player.SetAvatar(Game.GetPlayerStats().GetAvatar());
                }
            	return player;
            }
            // Any other id, or no player, gives null.
            return null;
		}
	}
}
