/*
 * Quest enumerations: objective kinds, the quest status values not_started, running and completed,
 * and quest kinds. All are numbered implicitly from zero, so reordering members changes their
 * stored integer values.
 */
namespace Veltafen.Quests
{
	public enum ObjectiveType
	{
		story_collection_element,
		collection_element,
		quest_element,
		explore_room,
		tutorial,
		collection,
		manual,
        charge_story_collection
	}

	public enum QuestStatus
	{
		not_started,
		running,
		completed
	}

	public enum QuestType
	{
		story,
        charge_story_collection,
        side_kill_enemy,
        side_explore_room,
        side_find_collection_element,
        help_patient,
        find_object,
        tutorial,
        charge_collection,
        manual,
        levelly
	}
}
