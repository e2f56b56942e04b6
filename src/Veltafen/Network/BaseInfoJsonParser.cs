/*
 * Decodes a JSON base-info response into BasePlayerData, reading the player object, the friends
 * array and the game info object by key. A key that is absent leaves its property null, and any
 * missing field keeps its default of 0 or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Veltafen.Data;
using Veltafen.Network.Data;

namespace Veltafen.Network
{
	public class BaseInfoJsonParser
	{
		public BaseInfoJsonParser() {}

		public BasePlayerData Parse(string jsonText)
		{
			// Removes the quotes around nested objects and arrays sent as strings, so
			// "player":"{...}" becomes "player":{...} and decodes as a Hashtable; any string value
			// that starts with { or [ is unwrapped the same way.
			jsonText = jsonText.Replace("\"{", "{").Replace("}\"", "}").Replace("\"[", "[").Replace("]\"", "]");
			// If the text does not decode to an object, hash is null and the loop below throws.
			var hash = MiniJSON.jsonDecode(jsonText) as Hashtable;
			BasePlayerData playerData = new BasePlayerData();

			foreach (DictionaryEntry pair in hash) {
				if (pair.Key.ToString() == "player") {
					var hashUser = pair.Value as Hashtable;
					long id = 0;
					string name = string.Empty;
					int level = 0;
					int avatarId = 0;
					string wishlist = string.Empty;

					foreach (DictionaryEntry pairu in hashUser) {
						if (pairu.Key.ToString() == "id") {
							// Each value goes through ToString before parsing, so both a JSON
							// number and a quoted digit string parse.
							id = long.Parse(pairu.Value.ToString());
						}
						if (pairu.Key.ToString() == "name") {
							name = pairu.Value.ToString();
						}
						if (pairu.Key.ToString() == "level") {
							level = int.Parse(pairu.Value.ToString());
						}
						if (pairu.Key.ToString() == "avatar_id") {
							avatarId = int.Parse(pairu.Value.ToString());
						}
						if (pairu.Key.ToString() == "wishlist") {
							wishlist = pairu.Value.ToString();
						}
					}
					playerData.Player = new UserData(id, name, level, avatarId, wishlist);			
				}

				if (pair.Key.ToString() == "friends") {
					// Each array item must be an object; its fields are read the same way as the
					// player's.
					var list = pair.Value as ArrayList;
					List<UserData> friends = new List<UserData>();
					
					foreach (var item in list) {
						var hashUser = item as Hashtable;
						long id = 0;
						string name = string.Empty;
						int level = 0;
						int avatarId = 0;
						string wishlist = string.Empty;
						
						foreach (DictionaryEntry pairu in hashUser) {
							if (pairu.Key.ToString() == "id") {
								id = long.Parse(pairu.Value.ToString());
							}
							if (pairu.Key.ToString() == "name") {
								name = pairu.Value.ToString();
							}
							if (pairu.Key.ToString() == "level") {
								level = int.Parse(pairu.Value.ToString());
							}
							if (pairu.Key.ToString() == "avatar_id") {
								avatarId = int.Parse(pairu.Value.ToString());
							}
							if (pairu.Key.ToString() == "wishlist") {
								wishlist = pairu.Value.ToString();
							}
						}
						friends.Add(new UserData(id, name, level, avatarId, wishlist));			
					}
					playerData.Friends = friends;
				}

				if(pair.Key.ToString() == "game_info") {
					var hashUser = pair.Value as Hashtable;
					int stock = 0;
					int version = 0;
					
					foreach (DictionaryEntry pairu in hashUser) {
						if (pairu.Key.ToString() == "stock_enabled") {
							stock = int.Parse(pairu.Value.ToString());
						}
						if (pairu.Key.ToString() == "game_version") {
							version = int.Parse(pairu.Value.ToString());
						}
					}
					// Built only when game_info is present; otherwise GameInfo stays null.
					NetworkManager.GameInfo gameInfo = new NetworkManager.GameInfo();
					gameInfo.GameVersion = version;
					gameInfo.StockEnabled = stock;

					playerData.GameInfo = gameInfo;			
				}

			}
			return playerData;
		}
	}
}
