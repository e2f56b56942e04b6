/*
 * Keeps the loaded walls in a list and offers lookup, add, replace and removal by wall id. It also
 * adds messages and reads or sets request completion by wall id and entry id. A wall's id is
 * compared with the player id to find the player's own wall. Setting a completion also calls
 * MessageSender with both ids.
 */
using System.Collections.Generic;

namespace Veltafen.Network
{
	public class WallManager
	{
		private List<Wall> walls;

		public WallManager ()
		{
            walls = new List<Wall>();
		}
		
		public Wall GetWall(long id) {
			foreach(Wall w in walls) {
				if (w.GetId() == id) {
					return w;
				}
			}
			return null;
		}

        public Wall GetPlayerWall() {
            foreach (Wall w in walls)
            {
                // The player id is fetched on every iteration; the player's wall is the one whose
                // id equals it, or null if there is none.
                if (w.GetId() == Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId())
                {
                    return w;
                }
            }
            return null;
        }

        public void AddWall(Wall w) {
            // A wall whose id is already present is ignored and the old one stays; use SetWall to
            // replace it.
            if (!ContainsWall(w.GetId())) {
                walls.Add(w);
            }
        }

		public bool ContainsWall(long id) {
			foreach(Wall w in walls) {
				if (w.GetId() == id) {
					return true;
				}
			}
			return false;
		}

		public void RemoveWall(long id) {
            var toDelete = new List<Wall>();
			foreach(Wall w in walls) {
				if (w.GetId() == id) {
                        toDelete.Add(w);
					}
				}
            foreach (Wall w in toDelete)
            {
                walls.Remove(w);
            }
		}
		
		/// <summary>
		/// AddWall and SetWall are the only ways a wall is added, so each wall id appears at most
		/// once.
		/// </summary>
		public void SetWall(Wall w) {
			RemoveWall(w.GetId());
			walls.Add(w);
		}

		/*
		 * Возвращает сообщение, если оно добавлено на стену.
		 * Иначе - null.
		 */
        public IWallEntry AddWallMessage(long wall, long sender, long msgId, string msg, string sender_name, int sender_level, int sender_avatar) {
			if (ContainsWall(wall)) {
				Wall w = GetWall(wall);
                return w.AddEntry(sender, msgId, msg, sender_name, sender_level, sender_avatar);
			}
			else return null;
		}

		public void RemoveWallMessage(long wall, long msgId) {
			foreach(Wall w in walls) {
				if (w.GetId() == wall) {
					w.RemoveEntry(msgId);
				}
			}
		}

        public void PrintWall(long wall) {
            Wall w = GetWall(wall);
            if (w != null) {
                w.Print();
            }
        }

        public void SetCompletedStatus(long wallId, long entryId)
        {
            foreach (Wall w in walls)
            {
                if (w.GetId() == wallId)
                {
                    w.SetCompletedStatus(entryId);
                    // The message is sent when a wall with that id exists, whether or not any of
                    // its entries matched.
                    MessageSender.SendCompletedHandlerSettedMessage(wallId, entryId);
                }
            }
        }

        public int GetCompletedStatus(long wallId, long entryId) {
            foreach (Wall w in walls) {
                if (w.GetId() == wallId) {
                    return w.GetStatus(entryId);
                }
            }
            return 0;
        }
	}
}
