/*
 * Finds running quests whose completion conditions include a given type. It also collects the
 * distinct room ids from those quests' last-search-room conditions, in first-seen order.
 */
using System.Collections.Generic;

namespace Veltafen.Quests
{
    public static class QuestUtils
    {
        private static List<Quest> GetRunningQuestsWithConditionType(ConditionType ctype)
        {
            var resultList = new List<Quest>();

            foreach (Quest q in Game.GetQuestManager().GetRunningQuests())
            {
                var conditions = q.GetCompleteManager().GetConditions();

                foreach (Condition c in conditions)
                {
                    if (c.GetConditionType() == ctype)
                    {
                        resultList.Add(q);
                        // The break stops at the first match, so each quest is added at most once
                        // even if it has several such conditions.
                        break;
                    }
                }
            }

            return resultList;
        }

        public static List<Quest> GetRunningQuestsWithLastSearchRoomIdCondition()
        {
            return GetRunningQuestsWithConditionType(ConditionType.last_search_room_id);
        }

        public static List<int> GetRoomIdsForQuestWithLastSearchRoomIdConditions()
        {
            var list = GetRunningQuestsWithLastSearchRoomIdCondition();

            var roomIds = new List<int>();

            foreach (Quest q in list)
            {
                var c = (LastSearchRoomIdCondition)q.GetCompleteManager().GetConditionOfType(ConditionType.last_search_room_id);
                // Contains keeps each room id only once; the list is searched linearly for each
                // quest.
                if (!roomIds.Contains(c.GetRoomId()))
                {
                    roomIds.Add(c.GetRoomId());
                }
            }

            return roomIds;
        }
    }
}
