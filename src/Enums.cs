/*
 * Shared game-wide enumerations with no behaviour of their own. They cover arrow reactions, quest
 * condition checks, device class, game mode, inventory and tab categories, quest owner panel mode,
 * reward kinds, search outcome and shift panel visibility. Members without explicit values are
 * numbered from zero in declaration order, so inserting or reordering them renumbers every later
 * member wherever they are stored as integers.
 */
using System;
using UnityEngine;

public enum ArrowType
{
	Look,
	Tap
}

public enum ConditionType
{
	player_level_ge, //equal or greter
	last_search_room_id,
	last_search_room_mode,
	random, 
    pre_quest,
    search_counter_ge,
    story_collection_is_charged,
    current_chapter_equal,
    last_killed_enemy_id,
    number_killed_enemies_ge,
    quest_running,
    last_helped_patient,
    current_game_mode_is,
    renewable_number_killed_enemies_ge,
    total_patient_counter_ge,
    renewable_total_patient_counter_ge,
    achievment_rank_opened,
    game_counter_var_ge,
    custom_action,
    exist_collection,
    last_charged_collection_is,
    finded_side_cillection_element
}

public enum Device
{
    planchet,
    phone
}

public enum GameMode
{
    normal, 
    nightmare
}

public enum InventoryItemType
{
    tool, bonus, food, other, ingredient, none
}
public enum NetworkErrorType
{
    /// <summary>
    /// The explicit value 1 leaves zero, the default enum value, without a named member.
    /// </summary>
    READ_BASE_INFO_ERROR = 1
}

/// <summary> Type of the OpenedTab </summary>
public enum OpenedTabType {
    Tools,
    Bonuses,
    Foods,
    Different,
    Ingredient
}

public enum QuestOwnerPanelType
{
	StartQuest, CompleteQuest
}

public enum RewardType
{
	exp,
	silver,
	gold,
	collection_element,
	weapon,
	bonus,
	food,
	charge,
	tool
}

/// <summary>The status of search result</summary>
public enum SearchResultStatus {
	success, fail
}

/// <summary> The mode of the shift panel </summary>
public enum ShiftPanelMode {
    Hidden,
    Visible
}
