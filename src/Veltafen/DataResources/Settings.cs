/*
 * Reads the game settings once per Load call from the game node that CrSettings.ReadSettings
 * returns, filling private fields read by getters and public fields read directly. Before Load
 * runs, every value is its default: zero, false or null.
 */
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The game's rules and links, read by Load from the &lt;game&gt; element of Data/settings.
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Set only at the end of Load, so a Load that throws partway leaves it false.
		/// </summary>
		private static bool loaded;
		private static int gameVersion;
		private static int maxNumberFriends;
		private static int updatePlayersInterval;
		private static bool forceTutorial;

		public static int GoldForLevel;
		public static int HealthAdditionForLevel;
		public static string ReviewLink;
		public static string UpdateGameLink;

		public static bool IsLoaded()
		{
			return loaded;
		}

		public static void Load()
		{
			// SelectSingleNode gives null when there is no game child, and the next line then
			// throws a NullReferenceException.
			XmlNode game = CrSettings.ReadSettings().SelectSingleNode("game");
			gameVersion = game.GetIntAttribute("version");
			maxNumberFriends = game.GetIntAttribute("max_number_friends");
			updatePlayersInterval = game.GetIntAttribute("update_players_interval");
			// bool.Parse accepts true or false in any case and throws a FormatException for any
			// other text.
			forceTutorial = bool.Parse(game.GetStringAttribute("force_tutorial"));
			GoldForLevel = game.GetIntAttribute("gold_for_level");
			HealthAdditionForLevel = game.GetIntAttribute("health_addition_for_level");
			ReviewLink = game.GetStringAttribute("review_link");
			UpdateGameLink = game.GetStringAttribute("update_game_link");
			// Set last, after every attribute has been read; calling Load again overwrites all
			// values.
			loaded = true;
		}

		public static int GetGameVersion()
		{
			return gameVersion;
		}

		public static int GetMaxNumberFriends()
		{
			return maxNumberFriends;
		}

		/// <summary>Seconds between two reloads of the random players.</summary>
		public static int GetUpdatePlayersInterval()
		{
			return updatePlayersInterval;
		}

		public static bool IsForceTutorial()
		{
			return forceTutorial;
		}
	}
}
