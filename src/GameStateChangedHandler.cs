/*
 * Passes the GameStateParam of a state-changed notification to the action registered through
 * BaseHandler, and ignores the notification when no action is set.
 */
using UnityEngine;

[AddComponentMenu("Game/GameStateChangedHandler")]
public class GameStateChangedHandler : BaseHandler<System.Action<GameStateParam>> 
{
    public void OnGameStateChanged(GameStateParam param)
    {
        if (action != null)
        {
            action(param);
        }
    }
}
