/*
 * Forwards an enemy-killed notification with the enemy id to the action registered through
 * BaseHandler, and does nothing while none is set.
 */
using UnityEngine;

[AddComponentMenu("Game/Handlers/Enemy Killed Handler")]
public class EnemyKilledHandler : BaseHandler<System.Action<string>> 
{
    public void OnEnemyKilled(string enemyId)
    {
        if (action != null)
        {
            action(enemyId);
        }
    }
}
