/*
 * Persistent agent that reacts to scene loads once the game controller reports that the game is
 * initialized. It broadcasts a state-changed message when the new scene's location type differs
 * from the previous one. A search location also records the scene id as the last search room and
 * broadcasts again. When the game state's search reward flag is set, the agent queues a reward
 * pass that Update runs on the next frame.
 */
using UnityEngine;
using Veltafen.Quests;
using Veltafen.DataResources;

public class GameStateAgent : Singleton<GameStateAgent>
{
    /// <summary>
    /// Starts at the enum default, so the first initialized load with any other type broadcasts.
    /// </summary>
    private LocationType prevLocationType;
    private bool awakeCompleted;
    private bool rewardFlag;

    private static bool started = false;
    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(gameObject);

            // OnLevelWasLoaded does its work only on the kept instance; copies that are being
            // destroyed never set this.
            awakeCompleted = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnLevelWasLoaded(int lvl)
    {
        // Scene loads before the game controller is initialized are ignored entirely, so
        // prevLocationType is not updated for them.
        if (!Singleton<GameController>.GetSingleton(false).GameInitialized)
            return;

        if (awakeCompleted)
        {
            LocationType currentLocType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
            if (currentLocType != prevLocationType)
            {
                prevLocationType = currentLocType;

                MessageSender.SendGameStateChangedMessage(Game.GetGameState().GetStateParam());
            }

            //обновление lastSearchRoomId
            if (currentLocType == LocationType.search)
            {
                if (Game.GetGameState() != null)
                {
                    Game.GetGameState().SetLastSearchRoomId(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
                    MessageSender.SendGameStateChangedMessage(Game.GetGameState().GetStateParam());
                }
            }

            // GameState's flag is not cleared here, so while it stays set every scene load queues
            // another ProcessPostRoom.
            if (Game.GetGameState().GetSearchRewardFlag())
                rewardFlag = true;
        }
    }

    void Update()
    {
        if (rewardFlag)
        {
            // Cleared before processing, so each queued flag runs one pass.
            rewardFlag = false;

            new RewardRoomManager().ProcessPostRoom();
        }
    }
}
