using System;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// The bonuses the player has used, each active for its time from the store data; saved under
	/// ACTIVE_BONUSES with the moment each one ends.
	/// </summary>
	public class ActiveBonusManager : ISaveable<List<ActiveBonusManager.ActiveBonus>>
	{
		public class ActiveBonus
		{
			public string id;
			public DateTime endTime;
		}

		private List<ActiveBonus> bonuses = new List<ActiveBonus>();

		/// <summary>
		/// Using a bonus that is still active starts its time again.
		/// </summary>
		public void AddBonus(string bonusId)
		{
			BonusData data = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bonusId);
			bonuses.RemoveAll(b => b.id == bonusId);
			bonuses.Add(new ActiveBonus { id = bonusId, endTime = DateTime.UtcNow.AddSeconds(data.GetTime()) });
		}

		public bool HasActiveBonus(string bonusId)
		{
			return bonuses.Exists(b => b.id == bonusId && b.endTime > DateTime.UtcNow);
		}

		public void Clear()
		{
			bonuses.Clear();
		}

		public List<ActiveBonus> GetSaveable()
		{
			return bonuses;
		}

		public void Save()
		{
			SaveManager.Save<List<ActiveBonus>>(this);
		}

		public void Load()
		{
			bonuses = SaveManager.Load<List<ActiveBonus>>(this) ?? new List<ActiveBonus>();
		}

		public string GetSaveKey()
		{
			return "ACTIVE_BONUSES";
		}
	}

	/// <summary>
	/// The player's friends, as the game server's user data holds them; none when playing offline.
	/// </summary>
	public class PlayerFriendsManager
	{
		public int GetFriendsCount()
		{
			IServerUserDataManager users = Game.StorageManager.GetUserManager() as IServerUserDataManager;
			return users == null || users.GetFriends() == null ? 0 : users.GetFriends().Count;
		}
	}
}
