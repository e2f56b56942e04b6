/*
 * Quest MS001 as a stage machine. Verify handles stages 0, 2, 6 and 9. MeetPatientOnStage4 and
 * KillEnemyOnStage7 are called from outside for stages 4 and 7. The scene objects MS001_Symbol,
 * MS001_Ampul and MS001_Note advance stages 1, 5 and 8 by tap. Each step checks the player's
 * situation, shows a chain of panels, logs a journal record as each panel closes and sets the next
 * stage from the last close callback. The final step grants a reward and sets stage 10.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.MS;

namespace Veltafen.MS
{
	public class MS001_QUEST : MS_BASE
	{
		public override string GetMSId()
		{
			return "MS001";
		}

		/// <summary>
		/// The full path is 0→1→2→4→5→6→7→8→9→10, and stage 3 is never set. Any stage other than
		/// these four, stage 10 included, falls through with no effect.
		/// </summary>
		public override void Verify()
		{
            if(GetStage() == 0)
            {
                CompleteStage0();
            }
            else if(GetStage() == 2)
            {
                CompleteStage2();
            }
            else if(GetStage() == 6)
            {
                CompleteStage6();
            }
            else if(GetStage() == 9)
            {
                CompleteStage9();
            }
		}

        void CompleteStage0()
        {
            // Requires level 7 or above and scene id 2. At level 6, or in any other scene, the
            // call returns and a later Verify can try again.
            if(Game.GetPlayerStats().GetLevel() >= 7 && 
               Singleton<SceneManager>.GetSingleton().GetSceneId() == 2)
            {
                Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                    Text = Localization.GetText("MS001_1"),
                    CloseAction = (t1) => {
                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_1");
                        Singleton<MSManager>.GetSingleton().ShowNote(new NotePanel.Data {
                            Text = Localization.GetText("MS001_2"),
                            CloseAction = (t2) => {
                                Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_2");
                                Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                                    Text = Localization.GetText("MS001_3"),
                                    CloseAction = (t3) => {
                                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_3");
                                        SetStage(1);
                                    }
                                }, 0f);
                            }
                        }, 0f);
                    }
                }, 1f);
            }
        }
        
        void CompleteStage2()
        {
            // Needs the last search to be room 9 ending in success, and the player to be in a hallway
            // scene at that moment.
            if(Game.GetGameState ().GetLastSearchRoomId () == 9
               && Game.GetGameState ().GetLastSearchResultStatus () == SearchResultStatus.success
               && Singleton<SceneManager>.GetSingleton() &&
               Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
            {
                Singleton<MSManager>.GetSingleton().ShowNote(new NotePanel.Data {
                    Text = Localization.GetText("MS001_5"),
                    CloseAction = (t1) => {
                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_5");
                        Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                            Text = Localization.GetText("MS001_6"),
                            CloseAction = (t2) => {
                                Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_6");
                                // Sets 4, skipping 3. The next step is MeetPatientOnStage4, which
                                // Verify does not drive.
                                SetStage(4);
                            }
                        }, 0f);
                    }
                }, 1f);
            }
        }

        /// <summary>
        /// Called outside Verify, so it does its own stage check. At any other stage, or outside a
        /// hallway, the call is ignored. Unlike the Verify steps, it looks at no search result.
        /// </summary>
        public void MeetPatientOnStage4()
        {
            // When the singleton's truth test fails, && stops before GetSceneId is called.
            if(GetStage() == 4 &&
               Singleton<SceneManager>.GetSingleton() &&
               Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
            {
                Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                    Text = Localization.GetText("MS001_7"),
                    CloseAction = (t1) => {
                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_7");
                        // Stage 5 is what MS001_Ampul checks in Awake, so that object becomes
                        // active the next time its scene loads.
                        SetStage(5);
                    }
                }, 1f);
            }
        }

        void CompleteStage6()
        {
            // Same shape as CompleteStage2 but for room 14. A success in any other room, or a
            // non-success in room 14, leaves the stage at 6.
            if(Game.GetGameState ().GetLastSearchRoomId () == 14
               && Game.GetGameState ().GetLastSearchResultStatus () == SearchResultStatus.success
               && Singleton<SceneManager>.GetSingleton() &&
               Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
            {
                Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                    Text = Localization.GetText("MS001_9"),
                    CloseAction = (t1) => {
                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_9");
                        SetStage(7);
                    }
                }, 1f);
            }
        }

        /// <summary>
        /// Final step: a successful search of room 14 or room 6 in a hallway grants 10 silver and 10 experience.
        /// </summary>
        void CompleteStage9()
        {
            int roomid = Game.GetGameState().GetLastSearchRoomId();
            SearchResultStatus status = Game.GetGameState().GetLastSearchResultStatus();
            // Either room qualifies here, whereas stage 6 accepted only room 14. Example: a
            // successful search of room 6 in a hallway grants the reward, but a successful search
            // of room 9 does not.
            if((roomid == 14 || roomid == 6) && status == SearchResultStatus.success)
            {
                if(Singleton<SceneManager>.GetSingleton())
                {
                    int sceneId = Singleton<SceneManager>.GetSingleton().GetSceneId();
                    LocationType locationType = Res.GetLocationManager().GetLocationType(sceneId);
                    if(locationType == LocationType.hallway)
                    {
                        ExpSilverRewardPanel.Data data = new ExpSilverRewardPanel.Data {
                            Text = Localization.GetText("MS001_REWARD"),
                            SilverReward = new SilverReward(10),
                            ExpReward = new ExpReward(10)
                        };
                        Singleton<MSManager>.GetSingleton().ShowExpSilverReward(data, 1f);

                        // Set right after the reward panel is requested rather than in a close
                        // callback, so a second Verify finds stage 10 and matches no branch.
                        SetStage(10);
                    }
                }
            }
        }

        /// <summary>
        /// Outside entry for stage 7, with the same stage and hallway guard. Stage 8 then activates
        /// MS001_Note the next time its scene loads.
        /// </summary>
        public void KillEnemyOnStage7()
        {
            if(GetStage() == 7 &&
               Singleton<SceneManager>.GetSingleton() &&
               Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway)
            {
                Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                    Text = Localization.GetText("MS001_10"),
                    CloseAction = (t1) => {
                        Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_10");
                        SetStage(8);
                    }
                }, 1f);
            }
        }
        
        /// <summary>
        /// The quest keeps no tags: this returns a new empty list and SetFromTagsList ignores its
        /// input, so the stage number is all GetSaveData carries.
        /// </summary>
        public override List<MSQuestTagData> GetTagsList()
        {
            return new List<MSQuestTagData>();
        }

        public override void SetFromTagsList(List<MSQuestTagData> tags)
        {

        }

        public override MSSaveData GetSaveData()
        {
            return new MSSaveData()
            {
                msid = GetMSId(),
                stage = GetStage(),
                tags = GetTagsList()
            };
        }
	}
}
