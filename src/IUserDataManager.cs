/*
 * User lookup contract: the player id, setting the player, and fetching a user by id.
 */
using Veltafen.Data;

public interface IUserDataManager
{
    long GetPlayerId();
    void SetPlayer(UserData p);

    UserData GetUser(long id);
}
