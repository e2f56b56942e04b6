/*
 * Two plain data holders, each pairing a string identifier with an integer count.
 */
using UnityEngine;

namespace Veltafen.Quests
{
    public class EnemyCount
    {
        /// <summary>
        /// Leaves enemyId null and count zero until assigned.
        /// </summary>
        public EnemyCount()
        {
        }

        public string enemyId;
        public int count;
    }

    public class PatientCount
    {
        /// <summary>
        /// Leaves patientId null and count zero until assigned.
        /// </summary>
        public PatientCount()
        {
        }

        public string patientId;
        public int count;
    }
    
}
