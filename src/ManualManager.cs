/*
 * Runs the scripted tutorial as a chain of string-keyed steps, "ms_100" through "ms_208", and then
 * guides quest MQ0002 through its store-and-bonus stages. StartCurrentStep sends currentStep to a
 * private run method, which shows a LearningPanel, arrows or click colliders. The chain then
 * advances in one of two ways: a panel's close callback sets the next key and calls
 * StartCurrentStep, or the chain waits for a public handler, named after a UI event, to do it.
 * Arrows and rect colliders are created and destroyed by integer id, so each id set up by one step
 * must be cleared by a later handler. Three completion flags persist through SaveManager, and the
 * separate "MANUAL_COMPLETED" int overrides them on Load.
 */
using System.Collections.Generic;
using Veltafen;
using Veltafen.Quests;
using Veltafen.DataResources;
using System;
using UnityEngine;

/// <summary>
/// Holds the tutorial flags and six quest controllers that are constructed along with the manager.
/// Each getter returns the same stored instance, so every caller shares that controller's state.
/// </summary>
public class ManualManager : ISaveableObject, ISaveable<ManualManager.SaveData>
{
	/// <summary>
	/// Holds the three completion flags that GetSaveable writes and Load reads back. currentStep
	/// and magnifierClicked are not included, so Load never restores them.
	/// </summary>
	public class SaveData
	{
		public bool ManualCompleted;

		public bool Stage2Completed;

		public bool FirstSearchCompleted;
	}

	private MQ0003Controller mq0003Controller = new MQ0003Controller();

	private MQ0004Controller mq0004Controller = new MQ0004Controller();

	private MQ0005Controller mq0005Controller = new MQ0005Controller();

	private MQ0006Controller mq0006Controller = new MQ0006Controller();

	private MQ0007Controller mq0007Controller = new MQ0007Controller();

	private MQ0008Controller mq0008Controller = new MQ0008Controller();

	private bool manualCompleted;

	private bool stage2Completed;

	private bool firstSearchCompleted;

	/// <summary>
	/// Key of the active step. StartCurrentStep treats null or empty as "ms_100", and IsFirstSearch
	/// and IsSecondSearch compare it by exact string.
	/// </summary>
	private string currentStep;

	/// <summary>
	/// Set by click_on_magnifier_tool_button_when_ms_106, which run_ms107 also calls. Nothing in
	/// this class resets it to false.
	/// </summary>
	private bool magnifierClicked;

	public MQ0003Controller GetMQ0003Controller()
	{
		return mq0003Controller;
	}

	public MQ0004Controller GetMQ0004Controller()
	{
		return mq0004Controller;
	}

	public MQ0005Controller GetMQ0005Controller()
	{
		return mq0005Controller;
	}

	public MQ0006Controller GetMQ0006Controller()
	{
		return mq0006Controller;
	}

	public MQ0007Controller GetMQ0007Controller()
	{
		return mq0007Controller;
	}

	public MQ0008Controller GetMQ0008Controller()
	{
		return mq0008Controller;
	}

	/// <summary>
	/// Marks the eight manual quests MQ0001 to MQ0008 completed and raises all three flags, after
	/// first writing MANUAL_COMPLETED = 1 so a later Load takes its override branch. Unlike
	/// SkipManual, it leaves spots, input lock and saving untouched.
	/// </summary>
	public void PatchForOldTutorial()
	{
		SaveManager.SetInt("MANUAL_COMPLETED", 1);
		Game.GetQuestManager().GetQuest("MQ0001").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0002").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0003").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0004").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0005").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0006").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0007").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0008").MarkCompleted();
		SetManualCompleted(true);
		SetStage2Completed(true);
		SetFirstSearchCompleted(true);
	}

	/// <summary>
	/// Does the same quest and flag work as PatchForOldTutorial, then removes spots 1 and 3,
	/// unlocks input and refreshes the game. MANUAL_COMPLETED is written just before Game.Save.
	/// </summary>
	public void SkipManual()
	{
		Debug.Log("Skip Tutorial");
		Game.GetQuestManager().GetQuest("MQ0001").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0002").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0003").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0004").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0005").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0006").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0007").MarkCompleted();
		Game.GetQuestManager().GetQuest("MQ0008").MarkCompleted();
		SetManualCompleted(true);
		SetStage2Completed(true);
		SetFirstSearchCompleted(true);
		Spot.RemoveSpot(1);
		Spot.RemoveSpot(3);
		Game.GetGameState().SetInputLocked(false);
		Singleton<GameController>.GetSingleton().UpdateGame();
		SaveManager.SetInt("MANUAL_COMPLETED", 1);
		Game.Save();
	}

	public bool IsManualCompleted()
	{
		return manualCompleted;
	}

	public bool IsStage2Completed()
	{
		return stage2Completed;
	}

	public bool IsFirstSearchCompleted()
	{
		return firstSearchCompleted;
	}

	/// <summary>
	/// Both manualCompleted and stage2Completed must be true; firstSearchCompleted plays no part.
	/// The step chain sets only manualCompleted (in run_ms208). Within this class, stage2Completed
	/// becomes true only through PatchForOldTutorial, SkipManual, Load or a caller of
	/// SetStage2Completed.
	/// </summary>
	public bool IsQuestsGenerationAllowed()
	{
		return manualCompleted && stage2Completed;
	}

	public void SetManualCompleted(bool completed)
	{
		manualCompleted = completed;
	}

	public void SetStage2Completed(bool completed)
	{
		stage2Completed = completed;
	}

	public void SetFirstSearchCompleted(bool completed)
	{
		firstSearchCompleted = completed;
	}

	public void SetCurrentStep(string step)
	{
		currentStep = step;
	}

	public string GetCurrentStep()
	{
		return currentStep;
	}

	/// <summary>
	/// Copies the three current flags into a new SaveData, so a save taken mid-tutorial stores
	/// whatever the flags hold at that moment.
	/// </summary>
	public SaveData GetSaveable()
	{
		return new SaveData
		{
			ManualCompleted = manualCompleted,
			Stage2Completed = stage2Completed,
			FirstSearchCompleted = firstSearchCompleted
		};
	}

	public void Save()
	{
		SaveManager.Save(this);
	}

	/// <summary>
	/// Resolves the flags in a fixed order: the MANUAL_COMPLETED int wins over any saved data, then
	/// SaveData, then all false. For example, SaveData with ManualCompleted false plus
	/// MANUAL_COMPLETED = 1 still yields three true flags. The log in the second branch prints
	/// whatever values were saved.
	/// </summary>
	public void Load()
	{
		SaveData saveData = SaveManager.Load<SaveData>(this);
		if (SaveManager.GetInt("MANUAL_COMPLETED", 0) == 1)
		{
			manualCompleted = true;
			stage2Completed = true;
			firstSearchCompleted = true;
		}
		else if (saveData != null)
		{
			Debug.Log("Is Manual Completed");
			manualCompleted = saveData.ManualCompleted;
			stage2Completed = saveData.Stage2Completed;
			firstSearchCompleted = saveData.FirstSearchCompleted;
		}
		else
		{
			manualCompleted = false;
			stage2Completed = false;
			firstSearchCompleted = false;
		}
	}

	public string GetSaveKey()
	{
		return "MANUAL_MANAGER";
	}

	/// <summary>
	/// On map scenes it restores MQ0002 guidance for stage 0 or 30, recreates the MQ0006 HUD arrow
	/// and checks the MQ0008 start. MQ0007's handler runs after every level load, map or not.
	/// </summary>
	public void OnLevelWasLoaded(int lvl)
	{
		if (SceneUtils.IsMap())
		{
			Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
			// The quest must be both running and accepted. Stages 10 and 20 are not handled here;
			// the panel-enabled handlers below cover them.
			if (quest.IsRunning() && quest.GetState().IsAccepted())
			{
				if (Game.GetQuestManager().GetQuest("MQ0002").GetState().GetStage() == 0)
				{
					show_MQ0002_arrow(null);
				}
				else if (Game.GetQuestManager().GetQuest("MQ0002").GetState().GetStage() == 30)
				{
					// Queues the same end dialog and close action as bonus_used, 0.1 s after no
					// window is open. If a map loads while MQ0002 is still running at stage 30,
					// the dialog appears again, and closing it completes MQ0002 and starts MQ0003.
					Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(delegate
					{
						LearningPanel.Create(new LearningPanel.Data
						{
							SpeecherId = 1,
							Texts = new List<string> { Localization.GetText("MQ0002_end_dialog") },
							CloseAction = delegate
							{
								Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually(quest.GetId());
								Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0003");
							}
						});
					}, 0.1f);
				}
			}
			mq0006Controller.CreateHudCollectionArrow();
			// The MQ0008 intro only fires below 40% of max health. For example, with a max of 100,
			// a health of 39 triggers it and 40 does not. It also needs MQ0006 completed and
			// MQ0008 still not started, so it runs at most once.
			if (Game.GetPlayerStats().GetHealth() < 0.4f * GamePlay.GetMaxHealth())
			{
				Quest quest2 = Game.GetQuestManager().GetQuest("MQ0008");
				Quest quest3 = Game.GetQuestManager().GetQuest("MQ0006");
				Debug.Log("Manual Manager : On Level Was Loaded : Health Conditions Are Ok!");
				Debug.Log("Manual Manager : On Level Was Loaded : mq0006: " + quest3.GetState().GetStatus());
				Debug.Log("Manual Manager : On Level Was Loaded : mq0008: " + quest2.GetState().GetStatus());
				if (quest3.GetState().GetStatus() == QuestStatus.completed && quest2.GetState().GetStatus() == QuestStatus.not_started)
				{
					Debug.Log("Manual Manager : On Level Was Loaded : Start Conditions Are Ok!!");
					Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0008");
					mq0008Controller.ShowIntro();
				}
			}
		}
		// Sits outside the IsMap check, so it runs for every loaded level.
		mq0007Controller.HandleLevelLoad();
	}

	/// <summary>
	/// Dispatches currentStep to its run method. data is used only by ms_203 and ms_205, where it
	/// is cast to StartQuestPanel.Data or EnterRoomPanel.InitData. A null casts to null, but an
	/// object of another type throws InvalidCastException. A key not listed in the switch does
	/// nothing. For example, currentStep "ms_205" with an InitData calls run_ms205 with that data.
	/// </summary>
	public void StartCurrentStep(object data)
	{
		// The default is written back into currentStep, so GetCurrentStep reports "ms_100"
		// afterwards as well.
		if (string.IsNullOrEmpty(currentStep))
		{
			currentStep = "ms_100";
		}
		switch (currentStep)
		{
		case "ms_100":
			run_ms100();
			break;
		case "ms_101":
			run_ms101();
			break;
		case "ms_102":
			run_ms102();
			break;
		case "ms_103":
			run_ms103();
			break;
		case "ms_104":
			run_ms104();
			break;
		case "ms_105":
			run_ms105();
			break;
		case "ms_106":
			run_ms106();
			break;
		case "ms_107":
			run_ms107();
			break;
		case "ms_108":
			run_ms108();
			break;
		case "ms_200":
			run_ms200();
			break;
		case "ms_201":
			run_ms201();
			break;
		case "ms_202":
			run_ms202();
			break;
		case "ms_203":
			run_ms203((StartQuestPanel.Data)data);
			break;
		case "ms_204":
			run_ms204();
			break;
		case "ms_205":
			run_ms205((EnterRoomPanel.InitData)data);
			break;
		case "ms_206":
			run_ms206();
			break;
		case "ms_207":
			run_ms207();
			break;
		case "ms_208":
			run_ms208();
			break;
		}
	}

	/// <summary>
	/// True for ms_103 through ms_107. It is false for ms_102, which is active before the search
	/// scene loads, and for ms_108.
	/// </summary>
	public bool IsFirstSearch()
	{
		string text = GetCurrentStep();
		return text == "ms_103" || text == "ms_104" || text == "ms_105" || text == "ms_106" || text == "ms_107";
	}

	/// <summary>
	/// True only during ms_206, between the open button press and the close of the exit room panel.
	/// </summary>
	public bool IsSecondSearch()
	{
		string text = GetCurrentStep();
		return text == "ms_206";
	}

	/// <summary>
	/// Calls Game.ResetGame before granting anything. It then grants 100 gold, 2000 silver, tools
	/// T001×15, T002×3 and T003×1, and food F0002×5 and F0001×10, and sets locations 9 and 14 to
	/// mode 0. Only then does it show the intro panel.
	/// </summary>
	private void run_ms100()
	{
		Game.ResetGame();
		Game.GetPlayerLocationsManager().Open(9);
		Game.GetPlayerStats().AddGold(100, false);
		Game.GetPlayerStats().AddSilver(2000, false);
		Game.GetInventoryManager().GetToolManager().AddItem("T001", 15);
		Game.GetInventoryManager().GetToolManager().AddItem("T002", 3);
		Game.GetInventoryManager().GetToolManager().AddItem("T003", 1);
		Game.GetInventoryManager().GetFoodManager().AddItem("F0002", 5);
		Game.GetInventoryManager().GetFoodManager().AddItem("F0001", 10);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_100");
		Debug.Log(step.GetComment());
		Game.GetPlayerLocationsManager().SetLocationMode(9, 0);
		Game.GetPlayerLocationsManager().SetLocationMode(14, 0);
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				// Input is locked after ms_101 starts. That is safe for ordering because ms_101's
				// own panel appears only after a 1 s delay.
				SetCurrentStep("ms_101");
				StartCurrentStep(null);
				Game.GetGameState().SetInputLocked(true);
			},
			SpeecherId = 1
		});
	}

	/// <summary>
	/// The step data is looked up now and captured by the delayed action, which shows the panel 1 s
	/// later.
	/// </summary>
	private void run_ms101()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_101");
		Debug.Log(step.GetComment());
		Action action = delegate
		{
			LearningPanel.Create(new LearningPanel.Data
			{
				Texts = new List<string> { step.GetText() },
				CloseAction = delegate
				{
					SetCurrentStep("ms_102");
					StartCurrentStep(null);
				},
				SpeecherId = 1
			});
		};
		Singleton<GameController>.GetSingleton().Execute(action, 1f);
	}

	/// <summary>
	/// Places tap arrow id 1 and does not advance. The chain waits for
	/// click_on_location9_when_ms_102.
	/// </summary>
	private void run_ms102()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_102");
		Debug.Log(step.GetComment());
		Vector3 position = new Vector3(-500f, 500f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			NeedDestroy = false,
			ArrowId = 1,
			Type = ManualArrow.ArrowType.Tap,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
		}, position);
	}

	/// <summary>
	/// Computes location 9's room rewards, reports a search-type entry event if the XCODE singleton
	/// is present, and loads the location's scene. It then unlocks input and records ms_103 without
	/// starting it; start_search_when_ms103 starts the step later.
	/// </summary>
	public void click_on_location9_when_ms_102()
	{
		GamePlay.ComputeRoomRewardData(Res.GetLocationManager().GetLocation(9));
		if (Singleton<XCODE>.GetSingleton())
		{
			Singleton<XCODE>.GetSingleton().SendEnterLocationTypeEvent(LocationType.search.ToString());
		}
		Location location = Res.GetLocationManager().GetLocation(9);
		ObjectUtils.LoadLevel(location.GetScene());
		Game.GetGameState().SetInputLocked(false);
		SetCurrentStep("ms_103");
	}

	/// <summary>
	/// A separate entry point because run_ms103 reaches into the SearchManager singleton's
	/// processor, which must exist when the step runs.
	/// </summary>
	public void start_search_when_ms103()
	{
		StartCurrentStep(null);
	}

	/// <summary>
	/// Activates tutorial object 0. Closing the panel moves on to ms_104.
	/// </summary>
	private void run_ms103()
	{
		Singleton<SearchManager>.GetSingleton().GetProcessor().ActivateTutorialObject(0);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_103");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			SpeecherId = 1,
			CloseAction = delegate
			{
				SetCurrentStep("ms_104");
				StartCurrentStep(null);
			}
		});
	}

	/// <summary>
	/// Shows a look arrow (id 4) and a tap arrow (id 44), and only the tap arrow is moved to the
	/// "Pinch" layer. Both stay until click_on_search_object_when_ms_104 destroys them.
	/// </summary>
	private void run_ms104()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_104");
		Debug.Log(step.GetComment());
		Vector3 position = new Vector3(-790f, -445f, -90f);
		Vector3 position2 = new Vector3(-850f, -30f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 4,
			NeedDestroy = false,
			Type = ManualArrow.ArrowType.Look,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
		}, position);
		var obj = ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 44,
			NeedDestroy = false,
			Type = ManualArrow.ArrowType.Tap,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
		}, position2);
		obj.layer = LayerMask.NameToLayer("Pinch");
	}

	/// <summary>
	/// Clears ids 4 and 44 and activates tutorial object 1. currentStep stays ms_104 until
	/// player_take_search_object_when_ms_104 advances it.
	/// </summary>
	public void click_on_search_object_when_ms_104()
	{
		ManualArrow.DestroyArrow(4);
		ManualArrow.DestroyArrow(44);
		Singleton<SearchManager>.GetSingleton().GetProcessor().ActivateTutorialObject(1);
	}

	public void player_take_search_object_when_ms_104()
	{
		SetCurrentStep("ms_105");
		StartCurrentStep(null);
	}

	private void run_ms105()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_105");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				SetCurrentStep("ms_106");
				StartCurrentStep(null);
			},
			SpeecherId = 1
		});
	}

	/// <summary>
	/// Same shape as ms_104 with ids 6 (look) and 66 (tap), but here the look arrow goes on the
	/// "Pinch" layer.
	/// </summary>
	private void run_ms106()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_106");
		Debug.Log(step.GetComment());
		Vector3 position = new Vector3(-475f, 300f, -90f);
		Vector3 position2 = new Vector3(640f, -520f, -90f);
		var manualArrow = ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 6,
			NeedDestroy = false,
			Type = ManualArrow.ArrowType.Look,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
		}, position);
		manualArrow.layer = LayerMask.NameToLayer("Pinch");
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 66,
			NeedDestroy = false,
			Type = ManualArrow.ArrowType.Tap,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown
		}, position2);
	}

	/// <summary>
	/// Clears ids 6 and 66 and records the press. run_ms107 also calls this, so the arrows are
	/// requested gone and the flag is set even when the button was never pressed.
	/// </summary>
	public void click_on_magnifier_tool_button_when_ms_106()
	{
		ManualArrow.DestroyArrow(6);
		ManualArrow.DestroyArrow(66);
		magnifierClicked = true;
	}

	public bool IsMagnifierClicked()
	{
		return magnifierClicked;
	}

	public void player_take_search_object_when_ms_106()
	{
		SetCurrentStep("ms_107");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Activates tutorial objects 2 and 3. The panel's close action is empty, so the chain waits
	/// for exit_search_panel_showed_when_ms_107 and then
	/// close_exit_search_panel_clicked_when_ms_107.
	/// </summary>
	private void run_ms107()
	{
		click_on_magnifier_tool_button_when_ms_106();
		Singleton<SearchManager>.GetSingleton().GetProcessor().ActivateTutorialObject(2);
		Singleton<SearchManager>.GetSingleton().GetProcessor().ActivateTutorialObject(3);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_107");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			SpeecherId = 1,
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
			}
		});
	}

	/// <summary>
	/// Arrow 7 and collider 7 share one id, and the collider covers x 144.5 to 424.5 and y -468.5
	/// to -368.5 (center ± half of 280 by 100). The same geometry is reused under id 6 in
	/// exit_room_panel_did_showed_when_ms_206.
	/// </summary>
	public void exit_search_panel_showed_when_ms_107()
	{
		Vector3 position = new Vector3(285.8f, -224f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 7,
			NeedDestroy = false,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		}, position);
		RectColliderObject.Create(new RectColliderObject.RectColliderObjectData
		{
			Id = 7,
			Center = new Vector2(284.5f, -418.5f),
			Size = new Vector2(280f, 100f),
			ZOffset = -90f
		});
	}

	/// <summary>
	/// Both id-7 objects are destroyed before advancing, because ms_208 later reuses arrow id 7.
	/// </summary>
	public void close_exit_search_panel_clicked_when_ms_107()
	{
		ManualArrow.DestroyArrow(7);
		RectColliderObject.DestroyRectColliderObject(7);
		SetCurrentStep("ms_108");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Closing the panel locks input. The chain then waits for player_get_level_2_when_ms_108.
	/// </summary>
	private void run_ms108()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_108");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			SpeecherId = 1,
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				Game.GetGameState().SetInputLocked(true);
			}
		});
	}

	/// <summary>
	/// ms_200 is started before firstSearchCompleted is set. run_ms200 defers its panel, so the
	/// flag is set, and Game.Save is called, before that panel appears.
	/// </summary>
	public void player_get_level_2_when_ms_108()
	{
		SetCurrentStep("ms_200");
		StartCurrentStep(null);
		firstSearchCompleted = true;
		Game.Save();
	}

	/// <summary>
	/// The step is looked up inside the action, which ExecuteWhenNoWindow runs 0.5 s after no
	/// window is open.
	/// </summary>
	private void run_ms200()
	{
		Action<object> action = delegate
		{
			ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_200");
			Debug.Log(step.GetComment());
			LearningPanel.Create(new LearningPanel.Data
			{
				Texts = new List<string> { step.GetText() },
				CloseAction = delegate
				{
					SetCurrentStep("ms_201");
					StartCurrentStep(null);
				},
				SpeecherId = 1
			});
		};
		Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(action, 0.5f);
	}

	/// <summary>
	/// Starts quest MQ0001 and moves on to ms_202 after 0.5 s with no panel. Only the step's
	/// comment is logged.
	/// </summary>
	private void run_ms201()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_201");
		Debug.Log(step.GetComment());
		Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0001");
		Singleton<GameController>.GetSingleton().Execute(delegate
		{
			SetCurrentStep("ms_202");
			StartCurrentStep(null);
		}, 0.5f);
	}

	/// <summary>
	/// Places tap arrow id 1, moving bottom to top, and waits for click_on_MQ0001_quest_icon.
	/// </summary>
	private void run_ms202()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_202");
		Debug.Log(step.GetComment());
		Vector3 position = new Vector3(-850f, 445f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 1,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.DownToUp,
			NeedDestroy = false,
			Type = ManualArrow.ArrowType.Tap
		}, position);
	}

	/// <summary>
	/// Passes the quest panel data through StartCurrentStep, whose ms_203 case casts it back.
	/// </summary>
	public void click_on_MQ0001_quest_icon(StartQuestPanel.Data data)
	{
		SetCurrentStep("ms_203");
		StartCurrentStep(data);
	}

	/// <summary>
	/// Unlocks input and clears arrow 1. Closing the speaker-2 panel opens StartQuestPanel with the
	/// given data, and arrow id 2 is created only in that panel's callback.
	/// </summary>
	private void run_ms203(StartQuestPanel.Data data)
	{
		Game.GetGameState().SetInputLocked(false);
		ManualArrow.DestroyArrow(1);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_203");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				StartQuestPanel.Create(data, delegate
				{
					Vector3 position = new Vector3(0f, -60f, -90f);
					ManualArrow.Create(new ManualArrow.ManualArrowData
					{
						NeedDestroy = false,
						MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
						ArrowId = 2,
						Type = ManualArrow.ArrowType.Tap
					}, position);
				});
			},
			SpeecherId = 2
		});
	}

	public void click_on_accept_quest_button()
	{
		SetCurrentStep("ms_204");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Locks input again, resets location 14 (set to mode 0 in ms_100), clears arrow 2 and places
	/// arrow 3.
	/// </summary>
	private void run_ms204()
	{
		Game.GetGameState().SetInputLocked(true);
		Game.GetPlayerLocationsManager().ResetLocation(14);
		ManualArrow.DestroyArrow(2);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_204");
		Debug.Log(step.GetComment());
		Vector3 position = new Vector3(35f, 540f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			NeedDestroy = false,
			ArrowId = 3,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		}, position);
	}

	/// <summary>
	/// Passes the room panel data through StartCurrentStep, whose ms_205 case casts it back.
	/// </summary>
	public void click_on_showers_room_when_ms_204(EnterRoomPanel.InitData data)
	{
		SetCurrentStep("ms_205");
		StartCurrentStep(data);
	}

	/// <summary>
	/// Unlocks input, clears arrow 3 and spot 3, then opens EnterRoomPanel; the learning panel is
	/// shown from that panel's callback. Closing the learning panel adds arrow 4 and collider 4,
	/// which covers x -530.3 to -93.7 and y -227.7 to -141.1. run_ms206 removes both.
	/// </summary>
	private void run_ms205(EnterRoomPanel.InitData roomData)
	{
		Game.GetGameState().SetInputLocked(false);
		ManualArrow.DestroyArrow(3);
		Spot.RemoveSpot(3);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_205");
		Debug.Log(step.GetComment());
		LearningPanel.Data learningPanelData = new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				Vector3 position = new Vector3(-320f, 10f, -90f);
				ManualArrow.Create(new ManualArrow.ManualArrowData
				{
					NeedDestroy = false,
					ArrowId = 4,
					MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
					Type = ManualArrow.ArrowType.Tap
				}, position);
				RectColliderObject.Create(new RectColliderObject.RectColliderObjectData
				{
					Center = new Vector2(-312f, -184.4f),
					Size = new Vector2(436.6f, 86.6f),
					Id = 4,
					ZOffset = -90f
				});
			},
			SpeecherId = 2
		};
		EnterRoomPanel.Create(roomData, delegate
		{
			LearningPanel.Create(learningPanelData);
		});
	}

	public void click_on_open_for_button_on_set_ms_205()
	{
		SetCurrentStep("ms_206");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Only clears arrow 4 and collider 4. The step holds, with IsSecondSearch true, until
	/// exit_room_panel_did_showed_when_ms_206.
	/// </summary>
	private void run_ms206()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_206");
		Debug.Log(step.GetComment());
		ManualArrow.DestroyArrow(4);
		RectColliderObject.DestroyRectColliderObject(4);
	}

	/// <summary>
	/// Reuses id 6. The ms_106 look arrow with that id was destroyed earlier, in
	/// click_on_magnifier_tool_button_when_ms_106 or run_ms107.
	/// </summary>
	public void exit_room_panel_did_showed_when_ms_206()
	{
		Vector3 position = new Vector3(285.8f, -224f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 6,
			NeedDestroy = false,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		}, position);
		RectColliderObject.Create(new RectColliderObject.RectColliderObjectData
		{
			Id = 6,
			Center = new Vector2(284.5f, -418.5f),
			Size = new Vector2(280f, 100f),
			ZOffset = -90f
		});
	}

	public void close_exit_room_panel_button_clicked_when_ms_206()
	{
		ManualArrow.DestroyArrow(6);
		RectColliderObject.DestroyRectColliderObject(6);
		SetCurrentStep("ms_207");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Closing the panel completes MQ0001. The chain then waits for
	/// quest_MQ0001_reward_window_did_showed and click_button_close_on_quest_MQ0001_reward_window.
	/// </summary>
	private void run_ms207()
	{
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_207");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0001");
			},
			SpeecherId = 2
		});
	}

	/// <summary>
	/// Arrow 7 is cleared in run_ms208.
	/// </summary>
	public void quest_MQ0001_reward_window_did_showed()
	{
		Vector3 position = new Vector3(0f, 110f, -90f);
		ManualArrow.Create(new ManualArrow.ManualArrowData
		{
			ArrowId = 7,
			NeedDestroy = false,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		}, position);
	}

	public void click_button_close_on_quest_MQ0001_reward_window()
	{
		SetCurrentStep("ms_208");
		StartCurrentStep(null);
	}

	/// <summary>
	/// Game.Save runs twice. The first call happens at once, while manualCompleted is still false,
	/// and the second runs in the close action after the flag is set, MQ0002 is started and
	/// GameController is told.
	/// </summary>
	private void run_ms208()
	{
		ManualArrow.DestroyArrow(7);
		ManualStep step = Res.GetManualResourceDataManager().GetStep("ms_208");
		Debug.Log(step.GetComment());
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { step.GetText() },
			CloseAction = delegate
			{
				SetManualCompleted(true);
				Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0002");
				Singleton<GameController>.GetSingleton().SetManualCompleted();
				Game.Save();
			},
			SpeecherId = 1
		});
		Game.Save();
	}

	/// <summary>
	/// Shows the MQ0002 intro. On close, the quest panel opens only if no other window exists;
	/// otherwise it is not shown at all. data.CloseAction is overwritten on the caller's object, so
	/// closing the quest panel shows the MQ0002 arrow.
	/// </summary>
	public void tap_on_MQ0002_quest_icon_when_not_accepted(StartQuestPanel.Data data)
	{
		LearningPanel.Create(new LearningPanel.Data
		{
			Texts = new List<string> { Localization.GetText("MQ0002_intro") },
			CloseAction = delegate
			{
				if (!Game.GetWindowState().ExistWindows())
				{
					data.CloseAction = show_MQ0002_arrow;
					StartQuestPanel.Create(data);
				}
			},
			SpeecherId = 1
		});
	}

	/// <summary>
	/// Scrolls the HUD button list to its first item over 0.1 s, then replaces arrow id 1.
	/// Destroying it first keeps repeated calls from stacking arrows. The parameter is ignored,
	/// which lets this method serve as a CloseAction and be called with null.
	/// </summary>
	public void show_MQ0002_arrow(object t)
	{
		Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().ScrollToItem(Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(0), 0.1f);
		ManualArrow.DestroyArrow(1);
		ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
		{
			ArrowId = 1,
			NeedDestroy = false,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		};
		Vector3 position = new Vector3(-300f, -530f, -20f);
		ManualArrow.Create(arrowData, position);
	}

	/// <summary>
	/// MQ0002 stages used in this class: 0 means open the store, 10 means buy BON002, 20 means use
	/// BON002, and 30 shows the end dialog. Here stage 0 moves to 10.
	/// </summary>
	public void store_button_clicked_when_MQ00002_stage_0()
	{
		Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
		if (quest.IsRunning() && quest.GetStage() == 0)
		{
			quest.SetStage(10);
			ManualArrow.DestroyArrow(1);
		}
	}

	public void store_bonuses_showed_when_MQ0002_stage_10()
	{
		Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
		if (quest.IsRunning() && quest.GetStage() == 10)
		{
			Debug.Log("need create arrow");
		}
	}

	/// <summary>
	/// Scans 10 frames after the call, so only BonusStoreView objects present at that frame are
	/// seen. Views with null data or an id other than BON002 are skipped. A matching view gets
	/// arrow 100 as a child for 5 s, unless it already has a ManualArrow child, so repeated calls
	/// do not stack.
	/// </summary>
	public void create_attention_potion_store_bonus_arrow()
	{
		Singleton<GameController>.GetSingleton().ExecuteAfterFrames(delegate
		{
			BonusStoreView[] array = SceneUtils.FindObjectsOfType<BonusStoreView>();
			BonusStoreView[] array2 = array;
			foreach (BonusStoreView bonusStoreView in array2)
			{
				if (!(bonusStoreView.GetData() == null) && bonusStoreView.GetData().GetId() == "BON002")
				{
					ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
					{
						ArrowId = 100,
						NeedDestroy = true,
						Duration = 5f,
						MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
						Type = ManualArrow.ArrowType.Tap,
						HasParent = true,
						ParentObject = bonusStoreView.gameObject
					};
					Vector3 position = new Vector3(-130f, 100f, -0.2f);
					if (bonusStoreView.GetComponentInChildren<ManualArrow>() == null)
					{
						ManualArrow.Create(arrowData, position);
					}
				}
			}
		}, 10);
	}

	/// <summary>
	/// Mirrors the store version for BonusInventoryView and uses the same arrow id 100. Both
	/// destroy methods below call DestroyArrow(100).
	/// </summary>
	public void create_attention_potion_inventory_bonus_arrow()
	{
		Singleton<GameController>.GetSingleton().ExecuteAfterFrames(delegate
		{
			BonusInventoryView[] array = SceneUtils.FindObjectsOfType<BonusInventoryView>();
			BonusInventoryView[] array2 = array;
			foreach (BonusInventoryView bonusInventoryView in array2)
			{
				if (!(bonusInventoryView.GetData() == null) && bonusInventoryView.GetData().GetId() == "BON002")
				{
					ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
					{
						ArrowId = 100,
						NeedDestroy = true,
						Duration = 5f,
						MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
						Type = ManualArrow.ArrowType.Tap,
						HasParent = true,
						ParentObject = bonusInventoryView.gameObject
					};
					Vector3 position = new Vector3(-130f, 100f, -0.2f);
					if (bonusInventoryView.GetComponentInChildren<ManualArrow>() == null)
					{
						ManualArrow.Create(arrowData, position);
					}
				}
			}
		}, 10);
	}

	public void destroy_attention_potion_inventory_bonus_arrow()
	{
		ManualArrow.DestroyArrow(100);
	}

	public void destroy_attention_potion_store_bonus_arrow()
	{
		ManualArrow.DestroyArrow(100);
	}

	/// <summary>
	/// Adds the store arrow only at MQ0002 stage 10.
	/// </summary>
	public void store_bonus_panel_enabled()
	{
		Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
		if (quest.IsRunning() && quest.GetStage() == 10)
		{
			create_attention_potion_store_bonus_arrow();
		}
	}

	/// <summary>
	/// Destroys unconditionally, whatever the quest stage.
	/// </summary>
	public void store_bonus_panel_disabled()
	{
		destroy_attention_potion_store_bonus_arrow();
	}

	/// <summary>
	/// Adds the inventory arrow only at MQ0002 stage 20.
	/// </summary>
	public void inventory_bonus_panel_enabled()
	{
		Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
		if (quest.IsRunning() && quest.GetStage() == 20)
		{
			create_attention_potion_inventory_bonus_arrow();
		}
	}

	public void inventory_bonus_panel_disabled()
	{
		destroy_attention_potion_inventory_bonus_arrow();
	}

	/// <summary>
	/// The store arrow 100 is removed for every element. Arrow 101 is added only for BON002 at
	/// stage 10.
	/// </summary>
	public void buy_use_panel_opened(IStoreElementData element)
	{
		Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
		destroy_attention_potion_store_bonus_arrow();
		if (quest.IsRunning() && quest.GetStage() == 10 && element.GetId() == "BON002")
		{
			ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
			{
				ArrowId = 101,
				NeedDestroy = true,
				Duration = 5f,
				MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
				Type = ManualArrow.ArrowType.Tap
			};
			Vector3 position = new Vector3(-246f, 70f, -115f);
			ManualArrow.Create(arrowData, position);
		}
	}

	public void DestroyMQ0002BuyArrow()
	{
		ManualArrow.DestroyArrow(101);
	}

	/// <summary>
	/// Only buying BON002 at stage 10 counts: it clears arrow 101, moves to stage 20 and saves. Any
	/// other purchase or stage changes nothing.
	/// </summary>
	public void bonus_bon002_buyed(IStoreElementData element)
	{
		Debug.Log("bonus_bon002_buyed");
		if (element.GetId() == "BON002")
		{
			Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
			if (quest.IsRunning() && quest.GetStage() == 10)
			{
				ManualArrow.DestroyArrow(101);
				quest.SetStage(20);
				Game.Save();
			}
		}
	}

	/// <summary>
	/// Creates arrow 102 with no quest check, at the same y and z as the buy arrow 101 but at x 205
	/// instead of -246.
	/// </summary>
	public void create_use_arrow_on_store_buy_use_dialog()
	{
		ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
		{
			ArrowId = 102,
			NeedDestroy = true,
			Duration = 5f,
			MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
			Type = ManualArrow.ArrowType.Tap
		};
		Vector3 position = new Vector3(205f, 70f, -115f);
		ManualArrow.Create(arrowData, position);
	}

	public void destroy_use_arrow_on_store_buy_use_dialog()
	{
		ManualArrow.DestroyArrow(102);
	}

	/// <summary>
	/// Using BON002 at stage 20 sets stage 30 and saves before the dialog is queued. If the game
	/// ends before the dialog is closed, stage 30 remains, and OnLevelWasLoaded shows the dialog
	/// again. The texts list is built before the delayed delegate runs.
	/// </summary>
	public void bonus_used(IStoreElementData element)
	{
		if (element.GetId() == "BON002")
		{
			Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
			if (quest.IsRunning() && quest.GetStage() == 20)
			{
				quest.SetStage(30);
				Game.Save();
				List<string> texts = new List<string>
				{
					Localization.GetText("MQ0002_end_dialog")
				};
				Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(delegate
				{
					LearningPanel.Create(new LearningPanel.Data
					{
						SpeecherId = 1,
						Texts = texts,
						CloseAction = delegate
						{
							Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually(quest.GetId());
							Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0003");
						}
					});
				}, 0.1f);
			}
		}
	}

	/// <summary>
	/// A 3 s arrow, id 103, shown only for BON002 at MQ0002 stage 20.
	/// </summary>
	public void CreateInventoryBonusArrow(IStoreElementData element)
	{
		if (element.GetId() == "BON002")
		{
			Quest quest = Game.GetQuestManager().GetQuest("MQ0002");
			if (quest.IsRunning() && quest.GetStage() == 20)
			{
				ManualArrow.ManualArrowData arrowData = new ManualArrow.ManualArrowData
				{
					ArrowId = 103,
					NeedDestroy = true,
					Duration = 3f,
					MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
					Type = ManualArrow.ArrowType.Tap
				};
				Vector3 position = new Vector3(-65f, 270f, -40f);
				ManualArrow.Create(arrowData, position);
			}
		}
	}

	public void DestroyInventoryBonusArrow()
	{
		ManualArrow.DestroyArrow(103);
	}
}
