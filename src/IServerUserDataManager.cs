using System.Collections.Generic;
using Veltafen.Data;

public interface IServerUserDataManager
{
    List<UserData> GetFriends();
    bool IsFriend(long id);
    // any random users in a list of all users (e.g. from a server)
    List<UserData> GetRandomUsers();
    /// <summary>
    /// Takes the id of a user returned by GetRandomUsers.
    /// </summary>
    void AddFriendFromRandomUser(long randomUserId);
    void DeleteFriend(long second);
}
