/*
 * Keeps the player's profile, the friend list and a pool of random users suggested as possible
 * friends, with their ids and a timer value. Friends and the player are set from outside and can
 * stay null until then. Random users that are also friends are removed the next time
 * GetRandomUsers is called. AddFriendFromRandomUser moves a user from the random pool into the
 * friend list. GetUser searches the friends and then the player, and refreshes the player's name,
 * level and avatar from the current player stats before returning it.
 */
using System.Collections.Generic;

using Veltafen.Data;

namespace Veltafen.Network
{
    public class ServerUserDataManager : IUserDataManager, IServerUserDataManager
    {
        private List<UserData> friends;
        private UserData player;

        private List<long> randomUsersIds = null;
        private List<UserData> randomUsers = null;
        private int randomTimer = 0;

        public ServerUserDataManager(UserData player, List<UserData> friends)
        {
            this.player = player;
            this.friends = friends;
        }

        public ServerUserDataManager()
        {
            player = null;
            friends = null;
        }

        public void SetPlayer(UserData p)
        {
            this.player = p;
        }

        public void SetFriends(List<UserData> fr)
        {
            this.friends = fr;
        }

        /// <summary>
        /// Returns 0 while no player is set.
        /// </summary>
        public long GetPlayerId()
        {
            if (player == null) return 0;
            return player.GetId();
        }

        public List<UserData> GetFriends()
        {
            return friends;
        }

        /// <summary>
        /// Returns false when the friend list has not been set.
        /// </summary>
        public bool IsFriend(long id)
        {
            if (friends != null)
            {
                foreach (UserData user in friends) if (user.GetId() == id) return true;
            }

            return false;
        }

        /* Random users */
        public void SetRandomUsersIds(List<long> ids)
        {
            randomUsersIds = ids;
        }

        public List<long> GetRandomUsersIds()
        {
            return randomUsersIds;
        }

        public void SetRandomUsers(List<UserData> randUsers)
        {
            randomUsers = randUsers;
        }

        /// <summary>
        /// Creates an empty pool if none is set. It then removes every user who is now a friend and
        /// stores the filtered list in place of the old one, so later lookups also skip them.
        /// </summary>
        public List<UserData> GetRandomUsers()
        {
            if (randomUsers == null)
            {
                randomUsers = new List<UserData>();
            }

            List<UserData> filteredRandUsers = new List<UserData>();

            foreach (UserData user in randomUsers)
            {
                if (!IsFriend(user.GetId()))
                {
                    filteredRandUsers.Add(user);
                }
            }

            randomUsers = filteredRandUsers;

            return randomUsers;
        }

        public int GetRandomTimer()
        {
            return randomTimer;
        }

        public void SetRandomTimer(int tm)
        {
            randomTimer = tm;
        }

        /// <summary>
        /// Checks only the stored id list, not the loaded random users.
        /// </summary>
        public bool HasSavedRandomUsers()
        {
            if (randomUsersIds != null && randomUsersIds.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ContainsRandomUser(long randomUserId)
        {
            foreach (UserData user in randomUsers)
            {
                if (user.GetId() == randomUserId)
                {
                    return true;
                }
            }

            return false;
        }

        public UserData GetRandomUser(long randomUserId)
        {
            foreach (UserData user in randomUsers)
            {
                if (user.GetId() == randomUserId)
                {
                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Acts only when the id is in the random pool and not yet a friend; otherwise nothing
        /// changes.
        /// </summary>
        public void AddFriendFromRandomUser(long randomUserId)
        {
            if (ContainsRandomUser(randomUserId) && !IsFriend(randomUserId))
            {

                // Matches are collected first and changed afterwards, because removing from a List
                // while a foreach runs over it throws InvalidOperationException. Each match leaves
                // the pool and its id leaves the id list before it joins the friends.
                List<UserData> fiendsList = new List<UserData>();

                // Создаем список нужных друзей
                foreach (UserData user in randomUsers)
                {
                    if (user.GetId() == randomUserId)
                    {
                        fiendsList.Add(user);
                    }
                }

                // Удаляем нужных друзей из списка
                foreach (UserData user in fiendsList)
                {
                    randomUsers.Remove(user);
                    randomUsersIds.Remove(user.GetId());
                }

                // Добавляем друзей
                foreach (UserData user in fiendsList)
                {
                    friends.Add(user);
                }
            }
        }

        /// <summary>
        /// Skips a user whose id is already in the friend list, so the same id is not added twice.
        /// </summary>
        public void AddFriend(UserData data)
        {
            if (!ContainsFriend(data.GetId()))
            {
                friends.Add(data);
            }
        }

        public bool ContainsFriend(long id)
        {
            foreach (UserData user in friends)
            {
                if (user.GetId() == id)
                {
                    return true;
                }
            }

            return false;
        }

        // this version will find friends and the player
        public UserData GetUser(long id)
        {
            foreach (UserData user in friends)
            {
                if (user.GetId() == id)
                {
                    return user;
                }
            }
            // The player is only found after no friend has this id. Each field that differs from
            // the player stats is overwritten first, so callers get current values.
            if (id == GetPlayerId() && player != null)
            {
                if (player.GetName() != Game.GetPlayerStats().GetName()) player.SetName(Game.GetPlayerStats().GetName());
                if (player.GetLevel() != Game.GetPlayerStats().GetLevel()) player.SetLevel(Game.GetPlayerStats().GetLevel());
                if (player.GetAvatarId() != Game.GetPlayerStats().GetAvatar()) player.SetAvatar(Game.GetPlayerStats().GetAvatar());

                return player;
            }

            return null;
        }

        /// <summary>
        /// Removes every friend entry with this id, collected first for the same foreach reason as
        /// above.
        /// </summary>
        public void DeleteFriend(long second)
        {
            List<UserData> removedFriends = new List<UserData>();

            foreach (UserData user in friends)
            {
                if (user.GetId() == second)
                {
                    removedFriends.Add(user);
                }
            }

            foreach (UserData user in removedFriends)
            {
                friends.Remove(user);
            }
        }
    }
}
