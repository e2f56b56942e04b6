/*
 * Turns the condition child elements of an XML node into Condition objects for the quest system.
 * Read walks the node's children in document order and skips any child not named "condition". For
 * each one it picks the Condition subclass by the element's "name" attribute, passing further
 * attributes parsed as int, GameMode or string. The returned list keeps the order of the XML.
 */
using UnityEngine;
using Veltafen.Quests;
using Veltafen.DataResources;
using System.Xml;
using System.Collections.Generic;
using System;

public class ConditionsReader
{
    /// <summary>
    /// Builds a new list on every call; a parent with no children yields an empty list, and an
    /// element with an unrecognised name is logged and left out, so the list can be shorter than
    /// the number of condition elements.
    /// </summary>
    public List<Condition> Read(XmlNode parent)
    {
        List<Condition> result = new List<Condition>();

        foreach (XmlNode con_node in parent.ChildNodes)
        {
            // Comments, text nodes and other elements are ignored here, since their Name never
            // equals "condition".
            if (con_node.Name == "condition")
            {
                // A missing attribute makes the indexer return null and the following .Value throw
                // a NullReferenceException, which ends the whole read; this holds for every
                // indexer read below.
                switch (con_node.Attributes["name"].Value)
                {
                    case "player_level_ge":
                        // Numeric values go through int.Parse, so a value such as "5a" throws
                        // FormatException and is not skipped.
                        result.Add(new PlayerLevelGECondition(int.Parse(con_node.Attributes["value"].Value)));
                        break;
                    case "last_search_room":
                        result.Add(new LastSearchRoomIdCondition(int.Parse(con_node.Attributes["value"].Value)));
                        break;
                    case "last_search_mode":
                        // Enum.Parse here is case-sensitive and throws ArgumentException for text
                        // that names no GameMode member.
                        result.Add(new LastSearchModeCondition((GameMode)Enum.Parse(typeof(GameMode), con_node.Attributes["value"].Value)));
                        break;
                    case "rnd":
                        result.Add(new RandomCondition(int.Parse(con_node.Attributes["value"].Value)));
                        break;
                    case "search_counter_ge":
                        // The count comes from "value" and the quest id from "quest"; argument
                        // order differs per condition, and number_killed_enemies_ge below takes
                        // its count last.
                        result.Add(new SearchCounterGECondition(int.Parse(con_node.Attributes["value"].Value), con_node.Attributes["quest"].Value));
                        break;
                    case "prequest_completed":
                        result.Add(new PreQuestCompletedCondition(con_node.Attributes["value"].Value));
                        break;
                    case "story_collection_is_charged":
                        result.Add(new StoryCollectionIsChargedCondition(con_node.Attributes["collection_id"].Value));
                        break;
                    case "current_chapter_equal":
                        result.Add(new CurrentChapterEqualCondition(int.Parse(con_node.Attributes["value"].Value)));
                        break;
                    case "last_killed_enemy_id":
                        result.Add(new LastKilledEnemyIdCondition(con_node.Attributes["value"].Value));
                        break;
                    case "number_killed_enemies_ge":
                		result.Add(new NumberKilledEnemiesGECondition(con_node.Attributes["quest"].Value, con_node.Attributes["enemy_id"].Value, int.Parse(con_node.Attributes["value"].Value)));
                		break;
                    case "quest_running":
                        result.Add(new QuestRunningCondition(con_node.Attributes["quest"].Value));
                        break;
                    case "last_helped_patient":
                        result.Add(new LastHelpedPatientCondition(con_node.Attributes["value"].Value));
                        break;
                    case "current_game_mode_is":
                        result.Add(new CurrentGameModeIsCondition((GameMode)Enum.Parse(typeof(GameMode), con_node.Attributes["value"].Value)));
                        break;
                    case "achievment_rank_opened":
                        // The integer is read from "rank" instead of "value", as
                        // game_counter_var_ge reads "count".
                        result.Add(new AchievmentRankOpenedCondition(con_node.Attributes["achievment_id"].Value, int.Parse(con_node.Attributes["rank"].Value)));
                        break;
                    case "game_counter_var_ge":
                        result.Add(new GameCounterVarGECondition(con_node.Attributes["var_name"].Value, int.Parse(con_node.Attributes["count"].Value)));
                        break;
					case "custom_action":
						result.Add(new CustomActionCondition(con_node.Attributes["action"].Value));
						break;
                    case "collection_is_charged":
                        // These two cases read through GetStringAttribute instead of the indexer;
                        // the name "collection_is_charged" maps to
                        // LastChargedCollectionIsCondition.
                        result.Add(new LastChargedCollectionIsCondition(con_node.GetStringAttribute("collection_id")));
                        break;
                    case "side_collection_element_found":
                        result.Add(new CollectionElementFindedCondition(con_node.GetStringAttribute("element_id")));
                        break;
                    default:
                        // An unknown name is only logged, and reading goes on with the next
                        // element.
                        Debug.LogError("Not exist condition with name: " + con_node.Attributes["name"].Value);
                        break;
                }
            }
        }
        return result;
    }
}
