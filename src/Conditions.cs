/*
 * Each condition keeps only the value it was built with and reads the live game state in IsValid
 * every time it is asked. So the same object can fail now and pass later without being rebuilt.
 * The state comes from Game's accessors (player stats, game state, quests, story and side
 * collections, achievements, counters), or from EnemyManager for the last kill. GetConditionType
 * names the kind of check, and ToString joins the class name with it for logs. Some subclasses
 * hand out their stored value through getters such as GetLevel, GetRoomId or GetCount.
 */
using UnityEngine;
using Veltafen.Quests;

/// <summary>
/// A check on the game's state that a quest needs to start or complete, or an achievement rank to
/// open (ConditionsReader builds them from the data files).
/// </summary>
public abstract class Condition
{
	public abstract ConditionType GetConditionType();
	/// <summary>
	/// Evaluated anew on each call; no subclass here stores a result between calls.
	/// </summary>
	public abstract bool IsValid();

	public override string ToString()
	{
		// For example a PlayerLevelGECondition prints as "PlayerLevelGECondition
		// (player_level_ge)".
		return GetType().Name + " (" + GetConditionType() + ")";
	}
}

public class PlayerLevelGECondition : Condition
{
	private int level;

	public PlayerLevelGECondition(int level)
	{
		this.level = level;
	}

	public int GetLevel()
	{
		return level;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.player_level_ge;
	}

	public override bool IsValid()
	{
		// Holds at the level itself: a condition made with 5 passes once the player's level is 5.
		return Game.GetPlayerStats().GetLevel() >= level;
	}
}

public class LastSearchRoomIdCondition : Condition
{
	private int roomId;

	public LastSearchRoomIdCondition(int roomId)
	{
		this.roomId = roomId;
	}

	public int GetRoomId()
	{
		return roomId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.last_search_room_id;
	}

	public override bool IsValid()
	{
		// Only the most recent search room counts, so an earlier visit to this room does not make
		// it hold.
		return Game.GetGameState().GetLastSearchRoomId() == roomId;
	}
}

/// <summary>
/// The mode the rooms are searched in is the game's mode.
/// </summary>
public class LastSearchModeCondition : Condition
{
	private GameMode mode;

	public LastSearchModeCondition(GameMode mode)
	{
		this.mode = mode;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.last_search_room_mode;
	}

	public override bool IsValid()
	{
		// It reads the current game mode from the game state; only its condition type sets it
		// apart from CurrentGameModeIsCondition.
		return Game.GetGameState().GetGameMode() == mode;
	}
}

/// <summary>
/// Holds with the given chance in percent, drawn anew on every check.
/// </summary>
public class RandomCondition : Condition
{
	private int percent;

	public RandomCondition(int percent)
	{
		this.percent = percent;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.random;
	}

	public override bool IsValid()
	{
		// Random.Range with ints leaves out the upper bound, so the draw is 0 to 99. With 30, the
		// draws 0 to 29 pass, 30 chances in 100. A percent of 0 never holds, and 100 or more
		// always holds.
		return Random.Range(0, 100) < percent;
	}
}

/// <summary>
/// The quest's own search counter has reached the count.
/// </summary>
public class SearchCounterGECondition : Condition
{
	private int count;
	private string questId;

	public SearchCounterGECondition(int count, string questId)
	{
		this.count = count;
		this.questId = questId;
	}

	public int GetCount()
	{
		return count;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.search_counter_ge;
	}

	public override bool IsValid()
	{
		// The counter is looked up in the state of the quest whose id was given at construction. A
		// count of 5 holds once that counter reads 5 or more.
		return Game.GetQuestManager().GetQuest(questId).GetState().GetCounter() >= count;
	}
}

public class PreQuestCompletedCondition : Condition
{
	private string questId;

	public PreQuestCompletedCondition(string questId)
	{
		this.questId = questId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.pre_quest;
	}

	public override bool IsValid()
	{
		return Game.GetQuestManager().IsCompleted(questId);
	}
}

public class StoryCollectionIsChargedCondition : Condition
{
	private string collectionId;

	public StoryCollectionIsChargedCondition(string collectionId)
	{
		this.collectionId = collectionId;
	}

	public string GetCollectionId()
	{
		return collectionId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.story_collection_is_charged;
	}

	public override bool IsValid()
	{
		return Game.GetPlayerStoryCollectionManager().IsCollectedSet(collectionId);
	}
}

public class CurrentChapterEqualCondition : Condition
{
	private int chapter;

	public CurrentChapterEqualCondition(int chapter)
	{
		this.chapter = chapter;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.current_chapter_equal;
	}

	public override bool IsValid()
	{
		return Game.GetGameState().GetChapter() == chapter;
	}
}

public class LastKilledEnemyIdCondition : Condition
{
	private string enemyId;

	public LastKilledEnemyIdCondition(string enemyId)
	{
		this.enemyId = enemyId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.last_killed_enemy_id;
	}

	public override bool IsValid()
	{
		// The manager is checked before it is used, so when GetSingleton(false) yields nothing the
		// condition is false instead of reading the last kill.
		return EnemyManager.GetSingleton(false) && EnemyManager.GetSingleton(false).GetLastKilledEnemy() == enemyId;
	}
}

/// <summary>
/// The quest's own count of this enemy killed has reached the count.
/// </summary>
public class NumberKilledEnemiesGECondition : Condition
{
	private string questId;
	private string enemyId;
	private int count;

	public NumberKilledEnemiesGECondition(string questId, string enemyId, int count)
	{
		this.questId = questId;
		this.enemyId = enemyId;
		this.count = count;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.number_killed_enemies_ge;
	}

	public override bool IsValid()
	{
		// The count is kept per enemy id inside the named quest's state: built with a count of 3,
		// it holds once that quest's counter for this enemy reaches 3.
		return Game.GetQuestManager().GetQuest(questId).GetState().GetEnemyCounter(enemyId) >= count;
	}
}

public class QuestRunningCondition : Condition
{
	private string questId;

	public QuestRunningCondition(string questId)
	{
		this.questId = questId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.quest_running;
	}

	public override bool IsValid()
	{
		return Game.GetQuestManager().IsRunning(questId);
	}
}

public class LastHelpedPatientCondition : Condition
{
	private string patientId;

	public LastHelpedPatientCondition(string patientId)
	{
		this.patientId = patientId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.last_helped_patient;
	}

	public override bool IsValid()
	{
		return Game.GetGameState().GetLastHelpedPatient() == patientId;
	}
}

public class CurrentGameModeIsCondition : Condition
{
	private GameMode mode;

	public CurrentGameModeIsCondition(GameMode mode)
	{
		this.mode = mode;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.current_game_mode_is;
	}

	public override bool IsValid()
	{
		return Game.GetGameState().GetGameMode() == mode;
	}
}

public class AchievmentRankOpenedCondition : Condition
{
	private string achievmentId;
	private int rank;

	public AchievmentRankOpenedCondition(string achievmentId, int rank)
	{
		this.achievmentId = achievmentId;
		this.rank = rank;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.achievment_rank_opened;
	}

	public override bool IsValid()
	{
		// Both the achievement id and the rank must match an opened rank in the achievement
		// manager.
		return Game.GetAchievmentManager().IsRankOpened(achievmentId, rank);
	}
}

/// <summary>
/// A condition on one of the game counters: how far it has come of the count it needs.
/// </summary>
public abstract class GameCounterBaseCondition : Condition
{
	protected string varName;
	protected int count;

	protected GameCounterBaseCondition(string varName, int count)
	{
		this.varName = varName;
		this.count = count;
	}

	public int GetCurrentCount()
	{
		// Read from the counters manager on every call, so a progress figure built from this and
		// GetTotalCount, such as 3 of 10, stays current.
		return Game.GetGameCountersManager().GetCounter(varName);
	}

	public int GetTotalCount()
	{
		return count;
	}
}

public class GameCounterVarGECondition : GameCounterBaseCondition
{
	public GameCounterVarGECondition(string varName, int count) : base(varName, count) { }

	public override ConditionType GetConditionType()
	{
		return ConditionType.game_counter_var_ge;
	}

	public override bool IsValid()
	{
		// Holds at the target itself: with a count of 10 it passes when the counter reads exactly
		// 10.
		return GetCurrentCount() >= count;
	}
}

/// <summary>
/// Holds only when the game reports the named action (ConditionManager.AllConditionsIsValidWithActionName).
/// </summary>
public class CustomActionCondition : Condition
{
	private string action;

	public CustomActionCondition(string action)
	{
		this.action = action;
	}

	public bool IsValidForAction(string actionName)
	{
		// An exact, case-sensitive comparison with the action name the caller passes in.
		return actionName == action;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.custom_action;
	}

	public override bool IsValid()
	{
		// Any check made through IsValid alone fails on this condition; only a match in
		// IsValidForAction lets it count.
		return false;
	}
}

public class LastChargedCollectionIsCondition : Condition
{
	private string collectionId;

	public LastChargedCollectionIsCondition(string collectionId)
	{
		this.collectionId = collectionId;
	}

	public string GetCollectionId()
	{
		return collectionId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.last_charged_collection_is;
	}

	public override bool IsValid()
	{
		// Only the most recently charged collection matters, compared by its id string.
		return Game.GetGameState().GetLastChargedCollection() == collectionId;
	}
}

public class CollectionElementFindedCondition : Condition
{
	private string elementId;

	public CollectionElementFindedCondition(string elementId)
	{
		this.elementId = elementId;
	}

	public override ConditionType GetConditionType()
	{
		return ConditionType.finded_side_cillection_element;
	}

	public override bool IsValid()
	{
		// Holds once the player's collection holds the element with this id, whenever it was
		// found.
		return Game.GetPlayerCollectionManager().HasCollectionElement(elementId);
	}
}
