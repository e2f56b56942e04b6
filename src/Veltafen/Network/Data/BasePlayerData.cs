/*
 * Holds the player, friends and game info parsed from a base-info response; any property not set
 * stays null.
 */
using System.Collections.Generic;

using Veltafen.Data;

namespace Veltafen.Network.Data
{
	public class BasePlayerData
	{
		public BasePlayerData() {}

		public UserData Player { get; set; }

		public List<UserData> Friends {get; set;}

		public NetworkManager.GameInfo GameInfo {get; set;}
	}
}
