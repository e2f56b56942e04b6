/*
 * Storage hub contract. It reports whether the player is initialised, exposes the top, records and
 * user managers, saves and loads, and writes record and user entries.
 */
using Veltafen.Data;

public interface IStorageManager
{
    bool PlayerInitialized();

    #region --------------<<< GETTERS >>>--------------

    TopManager GetTopManager();
    RecordsManager GetRecordsManager();
    IUserDataManager GetUserManager();

    #endregion

    #region --------------<<< LOAD/SAVE >>>--------------

    void Save();

    void Load();

    #endregion

    void WriteRecord(long user, string user_name, int location, int count);

    void WriteUser(long user_id, string uname, int level, int avatar);
}
