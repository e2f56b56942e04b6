/*
 * Loads the game's static data from XML and text assets under Unity's Resources folder into
 * manager objects held in private static fields, and hands them out through static getters.
 * LoadResources is the single entry point: it loads Settings if needed, then runs the loaders in a
 * fixed sequence. Each loader reads one TextAsset (LoadQuests reads several), walks the XML tree
 * by element name, and builds one manager or list. Most parsing is inline, with some sub-sections
 * handed to reader classes. Every getter returns null until LoadResources has run, and the bank
 * and offer managers stay null while CrSettings.GovnoBank is false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using Veltafen.Quests;
using Veltafen.Achievments;
namespace Veltafen.DataResources
{
	/// <summary>
	/// Being static, the loaded managers are process-wide state; nothing here synchronizes access
	/// to the fields.
	/// </summary>
	public static class Res
	{
		/// <summary>
		/// Resource path without a file extension, as Resources.Load expects; only LoadLocations
		/// uses this constant, and the other loaders pass literal paths.
		/// </summary>
		private const string LOCATIONS_RESOURCE  = "Data/locations";
		
		/// <summary>
		/// Each manager field is assigned only by its loader in this class and stays null until
		/// LoadResources has called that loader.
		/// </summary>
		private static LocationManager locationManager;
		private static SearchDataManager searchDataManager;
		private static GamePlayResourceManager gamePlayResourceManager;
		private static NpcDataManager npcResourceManager;
		private static StoreResourceManager storeManager;
		private static CollectionDataManager collectionManager;
		private static BankProductManager bankProductManager;
		private static EffectsDataManager effectsDataManager;
		private static AvaResourceManager avaManager;
		private static QuestInfoResourceManager questInfoResourceManager;
		private static QuestManager questManager;
		private static StoryCollectionResourceManager storyCollectionManager;
		private static DailyBonusDataManager dailyBonusManager;
		/// <summary>
		/// Raw text of the Data/developers asset, kept unparsed.
		/// </summary>
		private static string developersString;
		/// <summary>
		/// Stays null if the achievements asset's root element is not named achievments.
		/// </summary>
		private static List<AchievmentData> achievmentDataList;
		private static MSJournalResourceManager msJournalResourceManager;
		private static OfferPacksManager offerPacksManager;
		private static ManualResourceDataManager manualResourceDataManager;
		private static BlocksResourceManager blockResourceManager;
		
		/// <summary>
		/// Replaces every field it reaches, so a second call rebuilds the managers from the assets.
		/// A loader that hits a missing asset or malformed XML throws, which aborts the remaining
		/// loaders and leaves their fields with their previous values.
		/// </summary>
		public static void LoadResources()
		{
			// Settings are loaded at most once here, so settings already in memory are not
			// reloaded.
			if(!Settings.IsLoaded())
			{
				Settings.Load();
			}
			
			LoadLocations();
			LoadSearchData();
			LoadGamePlayData();
			LoadNpc();
			LoadStoreData();
			LoadCollections();
			// Bank products and offers load only behind this flag; when it is false, both fields
			// keep whatever they held before, which is null on the first call.
			if(CrSettings.GovnoBank)
			{
				LoadBankProducts();
				LoadOffers();
			}
			LoadObjectEffects();
			LoadAvatars();
			LoadStoryCollections();
			// LoadQuests also loads the quest info data before it reads the quest files.
			LoadQuests();
			LoadDailyBonusData();
			LoadDevelopersString();
			LoadAchievments();
			LoadMSJournalData();
			// These two managers come from their own static factory calls rather than from XML
			// parsed in this class.
			manualResourceDataManager = ManualResourceDataManager.LoadManager();
			blockResourceManager = BlocksResourceManager.GetManager();
		}

		/// <summary>
		/// Reads three offer groups from Data/special_offers. A group whose element is absent
		/// reaches OfferPacksManager as null, not as an empty list; if an element appears twice,
		/// the later one replaces the earlier.
		/// </summary>
		private static void LoadOffers()
		{
			// Resources.Load returns null when no asset exists at the path; the cast keeps null,
			// and the .text access then throws NullReferenceException. The same holds in every
			// loader.
			TextAsset resText = (TextAsset)Resources.Load("Data/special_offers", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			List<OfferPack> bankOffers = null;
			List<OfferPack> toolOffers = null;
			List<OfferPack> pauseOffers = null;
			
			// The ChildNodes of an XmlDocument also include the XML declaration and comments, so
			// the name check picks out the root element.
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "special_offers")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "bank_offers")
						{
							// A new XmlOffersReader is created for each group, so no reader state
							// carries over between groups.
							XmlOffersReader reader = new XmlOffersReader();
							bankOffers = reader.Read(node2);						
						}
						if(node2.Name == "buy_tools_offers")
						{
							XmlOffersReader reader = new XmlOffersReader();
							toolOffers = reader.Read(node2);						
						}
						if(node2.Name == "pause_offers")
						{
							XmlOffersReader reader = new XmlOffersReader();
							pauseOffers = reader.Read(node2);						
						}						
					}
				}						
			}
			
			offerPacksManager = new OfferPacksManager(bankOffers, toolOffers, pauseOffers);
		}

		/// <summary>
		/// The break only ends the scan early; a document has one root element, so at most one
		/// match is possible. If the root has another name, the field keeps its previous value.
		/// </summary>
		private static void LoadMSJournalData()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/ms_journal", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "ms_journal")
				{
					XMLMSJournalEntryDataReader reader = new XMLMSJournalEntryDataReader();
					List<MSJournalEntryData> dataList = reader.Read(node);
					msJournalResourceManager = new MSJournalResourceManager(dataList);
					break;
				}	
			}
		}
		
		/// <summary>
		/// The reader's list is stored directly, with no manager wrapping it.
		/// </summary>
		private static void LoadAchievments()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/achievments", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "achievments")
				{
					AchievmentDataReader reader = new AchievmentDataReader();
					achievmentDataList = reader.Read(node);
				}	
			}
		}
		
		/// <summary>
		/// No XML parsing happens here: the file text is stored as it is for GetDevelopersString.
		/// </summary>
		private static void LoadDevelopersString()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/developers", typeof(TextAsset));
			developersString = resText.text;
		}
		
		/// <summary>
		/// Builds a Location for each location element. The id, name, type, scene, sscene, texture
		/// and stexture attributes are required, because Attributes[...] yields null for an absent
		/// attribute and .Value then throws. Child elements are optional.
		/// </summary>
		private static void LoadLocations()
		{
			List<Location> locations = new List<Location>();
			
			TextAsset resText = (TextAsset)Resources.Load(LOCATIONS_RESOURCE, typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "locations")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "location")
						{
							// int.Parse with no culture argument uses the current culture; a
							// non-numeric or out-of-range value throws.
							int id = int.Parse(node2.Attributes["id"].Value);
							string name = node2.Attributes["name"].Value;
							// Enum.Parse matches member names case-sensitively and throws for an
							// unknown name; it also accepts a numeric string.
							LocationType type = (LocationType)Enum.Parse(typeof(LocationType), 
							                                             node2.Attributes["type"].Value);
							string scene = node2.Attributes["scene"].Value;
							string sscene = node2.Attributes["sscene"].Value;
							string texture = node2.Attributes["texture"].Value;
							string stexture = node2.Attributes["stexture"].Value;
							
							// linkedWith collects one id per linked_with child, so children with
							// ids 3 and 5 give [3, 5]. unlockInfo and reward stay null when their
							// element is absent, and a repeated unlock_info or rewards element
							// replaces the earlier one.
							List<int> linkedWith = new List<int>();
							LocationUnlockInfo unlockInfo = null;
							// Health requirements and room progress are lists of pairs, not
							// dictionaries, so a rank listed twice produces two entries in
							// document order.
							List<KeyValuePair<LocationRank, int>> healthRecquiments = new List<KeyValuePair<LocationRank, int>>();
							LocationReward reward = null;
							List<KeyValuePair<LocationRank, int>> progress = new List<KeyValuePair<LocationRank, int>>();
								
							foreach(XmlNode node3 in node2.ChildNodes)
							{
								if(node3.Name == "linked_with")
								{
									int linkedId = int.Parse(node3.Attributes["id"].Value);
									linkedWith.Add(linkedId);
								}
								if(node3.Name == "unlock_info")
								{
									int minLevel = int.Parse(node3.Attributes["min_level"].Value);
									MoneyType moneyType = (MoneyType)Enum.Parse(typeof(MoneyType), 
											node3.Attributes["money_type"].Value);
									int price = int.Parse(node3.Attributes["price"].Value);
									unlockInfo = new LocationUnlockInfo(minLevel, moneyType, price);
								}
								if(node3.Name == "health_reqs")
								{
									foreach(XmlNode reqNode in node3.ChildNodes)
									{
										if(reqNode.Name == "req")
										{
											healthRecquiments.Add(new KeyValuePair<LocationRank, int>
												((LocationRank)Enum.Parse(typeof(LocationRank), reqNode.Attributes["rank"].Value),
												int.Parse(reqNode.Attributes["health"].Value)));
										}
									}
								}
								if(node3.Name == "rewards")
								{
									reward = new LocationReward(int.Parse(node3.Attributes["base_exp"].Value),
										int.Parse(node3.Attributes["base_silver"].Value));			
								}
								if(node3.Name == "room_progress")
								{
									foreach(XmlNode progresNode in node3.ChildNodes)
									{
										if(progresNode.Name == "progress")
										{
											LocationRank rank = (LocationRank)Enum.Parse(typeof(LocationRank), 
												progresNode.Attributes["rank"].Value);
											int percent = int.Parse(progresNode.Attributes["percent"].Value);
											progress.Add(new KeyValuePair<LocationRank, int>(rank, percent));
										}
									}
								}
							}
							// The two pair lists are wrapped in their info objects even when
							// empty, so Location always receives non-null health and progress
							// objects.
							Location loc = new Location(
								id, 
								name, 
								type, 
								linkedWith, 
								scene, 
								sscene, 
								texture, 
								stexture, 
								unlockInfo, 
								new LocationHealthRequimentsInfo(healthRecquiments), 
								reward, 
								new LocationProgress(progress));
							locations.Add(loc);
						}
					}
				}
			}
			
			// Locations are passed on in document order.
			locationManager = new LocationManager(locations);
		}
		
		/// <summary>
		/// Each search_object becomes a SearchableInitData that pairs its id with its text_id
		/// attribute, both kept as strings. An asset without a search_objects root gives the
		/// manager an empty list.
		/// </summary>
		private static void LoadSearchData()
		{
			List<ISearchableInitData> searchDataList = 
				new List<ISearchableInitData>();
			
			TextAsset resText = (TextAsset)Resources.Load("Data/search_objects", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "search_objects")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "search_object")
						{
							string id = node2.Attributes["id"].Value;
							string resource = node2.Attributes["text_id"].Value;
							SearchableInitData data = new SearchableInitData(id, resource);
							searchDataList.Add(data);
						}
					}
				}
			}
			
			searchDataManager = new SearchDataManager(searchDataList);
		}
		
		/// <summary>
		/// Collects gameplay tuning values from Data/gameplay into locals that have defaults, then
		/// builds the manager and applies the scalar settings through setters. Values absent from
		/// the file keep their defaults: 0 for the probability, mode counter and search time, true
		/// for patientsOnlySearch, null for roomRecordParams, and empty tables.
		/// </summary>
		private static void LoadGamePlayData()
		{
			Dictionary<int, int> levelExperience = new Dictionary<int, int>();
			Dictionary<LocationRank, int> soGroupCount = new Dictionary<LocationRank, int>();
			
			int patientProb = 0;
			bool patientsOnlySearch = true;
			int gameModeCounter = 0;
			int baseSearchTime = 0;
			
			RoomRecordParams roomRecordParams = null;
			
			TextAsset resText = (TextAsset)Resources.Load("Data/gameplay", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "gameplay")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						// The level-to-experience table is read only from the element named
						// exactly level_exp_1_1_3. Dictionary.Add throws ArgumentException on a
						// repeated level.
						if(node2.Name == "level_exp_1_1_3")
						{
							foreach(XmlNode node3 in node2.ChildNodes)
							{
								if(node3.Name == "entry")
								{
									int lvl = int.Parse(node3.Attributes["level"].Value);
									int exp = int.Parse(node3.Attributes["exp"].Value);
							
									levelExperience.Add(lvl, exp);
								}
							
							}
						}
						
						// All four attributes are required; a repeated element replaces the
						// previous RoomRecordParams object.
						if(node2.Name == "room_record_params")
						{
							roomRecordParams = new RoomRecordParams();
							
							roomRecordParams.CMAX = int.Parse(node2.Attributes["cmax"].Value);
							roomRecordParams.CMIN = int.Parse(node2.Attributes["cmin"].Value);
							
							roomRecordParams.TMIN = int.Parse(node2.Attributes["tmin"].Value);
							roomRecordParams.TMAX = int.Parse(node2.Attributes["tmax"].Value);
						}
						
						// Keyed by rank, so a rank listed twice throws ArgumentException from
						// Dictionary.Add.
						if(node2.Name == "so_group_count")
						{
							foreach(XmlNode node3 in node2.ChildNodes)
							{
								if(node3.Name == "entry")
								{
									LocationRank rank = (LocationRank)Enum.Parse(typeof(LocationRank), 
											node3.Attributes["rank"].Value);
									int value = int.Parse(node3.Attributes["count"].Value);
									
									soGroupCount.Add(rank, value);									
								}
							}
						}
						if(node2.Name == "base_patient_creation_prob")
						{
							patientProb = int.Parse(node2.Attributes["value"].Value);
						}
						if(node2.Name == "patients_only_after_search_creation")
						{
							// bool.Parse accepts true or false in any letter case, with
							// surrounding whitespace, and throws for anything else, such as 1 or
							// yes.
							patientsOnlySearch = bool.Parse(node2.Attributes["value"].Value);
						}
						if(node2.Name == "game_mode_counter")
						{
							gameModeCounter = int.Parse(node2.Attributes["value"].Value);
						}
						if(node2.Name == "base_search_time")
						{
							// Unlike its siblings, this value is read through the GetIntAttribute
							// extension on XmlNode.
							baseSearchTime = node2.GetIntAttribute("value");
						}
					}
				}
			}
			
			// The constructor takes the two tables, and the remaining values are applied by
			// setters afterwards; SetRoomRecordParams receives null when room_record_params is
			// absent.
			gamePlayResourceManager = new GamePlayResourceManager(levelExperience, soGroupCount);
			gamePlayResourceManager.SetRoomRecordParams(roomRecordParams);
			gamePlayResourceManager.SetPatientCreationProb(patientProb);
			gamePlayResourceManager.SetPatientsOnlyAfterSearchCreation(patientsOnlySearch);
			gamePlayResourceManager.SetGameModeCounter(gameModeCounter);
			gamePlayResourceManager.SetBaseSearchTime(baseSearchTime);
		}
		
		/// <summary>
		/// Reads patients, enemies and enemy-affected locations from the single Data/npc asset.
		/// Each section starts as an empty list, so a missing section reaches the manager as an
		/// empty list rather than null.
		/// </summary>
		private static void LoadNpc()
		{
			List<EnemyData> enemies = new List<EnemyData>();
			List<PatientData> patients = new List<PatientData>();
			List<ILocation> affectedLocations = new List<ILocation>();
			
			TextAsset npcResText = (TextAsset)Resources.Load("Data/npc", typeof(TextAsset));
			XmlDocument npcDoc = new XmlDocument();
			npcDoc.LoadXml(npcResText.text);
			
			foreach(XmlNode node in npcDoc.ChildNodes)
			{
				if(node.Name == "npc")
				{
					foreach(XmlNode npcNode in node.ChildNodes)
					{
						if(npcNode.Name == "patients")
						{
							foreach(XmlNode patientNode in npcNode.ChildNodes)
							{
								// Only children named patient are read; other nodes among them are
								// skipped.
								if(patientNode.Name == "patient")
								{
									string id = patientNode.Attributes["id"].Value;
									string name = patientNode.Attributes["name"].Value;
									string planIcon = patientNode.Attributes["plan_icon_path"].Value;
									string rewardText = patientNode.Attributes["reward_text"].Value;
									
									// One PatientPath is added per path element under prefabs,
									// placing a prefab in a room for a game mode at a world
									// position.
									List<PatientData.PatientPath> paths = new List<PatientData.PatientPath>();
									
									foreach(XmlNode data in patientNode.ChildNodes)
									{
										if(data.Name == "prefabs")
										{
											foreach(XmlNode path in data.ChildNodes)
											{
												if(path.Name == "path")
												{
													int roomId = int.Parse(path.Attributes["room_id"].Value);
													GameMode mode = (GameMode)Enum.Parse(typeof(GameMode), path.Attributes["mode"].Value);
													string prefPath = path.Attributes["prefab_path"].Value;
													// float.Parse uses the invariant culture, so "1.5"
													// reads the same on every locale. The same applies
													// to the enemy coordinates below.
													float x = float.Parse(path.Attributes["x"].Value, CultureInfo.InvariantCulture);
													float y = float.Parse(path.Attributes["y"].Value, CultureInfo.InvariantCulture);
													float z = float.Parse(path.Attributes["z"].Value, CultureInfo.InvariantCulture);
													
													paths.Add(new PatientData.PatientPath()
													{
														RoomId = roomId,
														GameMode = mode,
														PrefabPath = prefPath,
														Position = new Vector3(x, y, z)
													});
												}
											}										
										}
									}
									// A patient without a prefabs element is still added, with an
									// empty path list.
									patients.Add(new PatientData(id, name, paths, planIcon, rewardText));
								}
							}
						}
						if(npcNode.Name == "enemies")
						{
							// Children of enemies are not filtered by name, so each child node is
							// read as an enemy and must be an element that carries every attribute
							// read below.
							foreach(XmlNode enemyNode in npcNode.ChildNodes)
							{
								string id = enemyNode.Attributes["id"].Value;
								string name = enemyNode.Attributes["name"].Value;
								
								int prob = int.Parse(enemyNode.Attributes["prob"].Value);
								EnemyEffect effect = (EnemyEffect)Enum.Parse(typeof(EnemyEffect), 
											enemyNode.Attributes["effect"].Value);	
								string weaponId = enemyNode.Attributes["weapon_id"].Value;
								int minPlayerLevel = int.Parse(enemyNode.Attributes["min_player_level"].Value);
								string mapIcon = enemyNode.Attributes["map_icon_path"].Value;
								string description = enemyNode.Attributes["description"].Value;
								string panelTexture = enemyNode.Attributes["panel_texture"].Value;
								string planIcon = enemyNode.Attributes["plan_icon_path"].Value;
								int tag = int.Parse(enemyNode.Attributes["tag"].Value);
								string roomNameTexture = enemyNode.Attributes["room_name_texture"].Value;
								string killText = enemyNode.Attributes["kill_text"].Value;
								string dbText = enemyNode.Attributes["db_text"].Value;
								// These two attributes are read through the GetStringAttribute
								// extension rather than the indexer used above.
								string infoTexture = enemyNode.GetStringAttribute("info_texture");
								string listIcon = enemyNode.GetStringAttribute("list_icon");
								
								// rewards starts as an empty list and is replaced by the reader's
								// result when a rewards element exists.
								List<Reward> rewards = new List<Reward>();
								
								List<EnemyData.EnemyPath> paths = new List<EnemyData.EnemyPath>();
								
								foreach(XmlNode prafabNode in enemyNode.ChildNodes)
								{
									if(prafabNode.Name == "rewards")
									{
										rewards = new RewardsReader().Read(prafabNode);
									}
									if(prafabNode.Name == "prefabs")
									{
										// As with enemies, every child of prefabs is read as a
										// path without a name check.
										foreach(XmlNode pathNode in prafabNode.ChildNodes)
										{
											int roomId = int.Parse(pathNode.Attributes["room_id"].Value);
											GameMode mode = (GameMode)Enum.Parse(typeof(GameMode), pathNode.Attributes["mode"].Value);
											string prefPath = pathNode.Attributes["prefab_path"].Value;
											float x = float.Parse(pathNode.Attributes["x"].Value, CultureInfo.InvariantCulture);
											float y = float.Parse(pathNode.Attributes["y"].Value, CultureInfo.InvariantCulture);
											float z = float.Parse(pathNode.Attributes["z"].Value, CultureInfo.InvariantCulture);
											
											paths.Add(new EnemyData.EnemyPath()
											{
												RoomId = roomId, 
												GameMode = mode,
												PrefabPath = prefPath,
												Position = new Vector3(x, y, z)
											});
										}
									
									}
									
								}
																
								enemies.Add(new EnemyData(
									id, 
									name, 
									prob, 
									effect, 
									weaponId, 
									minPlayerLevel,
									rewards,
									mapIcon,
									paths, 
									description,
									panelTexture,
									planIcon,
									tag,
									roomNameTexture,
									killText,
									dbText,
									infoTexture,
									listIcon));
							}				
						}
						if(npcNode.Name == "enemy_affected_locations")
						{
							// A repeated enemy_affected_locations element replaces the earlier
							// list.
							affectedLocations = new XmlAffectedEnemyLocationsReader().Read(npcNode);	
						}	
					}
				}
			}
			
			npcResourceManager = new NpcDataManager(enemies, patients, affectedLocations);
		}
		
		/// <summary>
		/// Builds the store from Data/store_items. Tools, bonuses, foods and ingredients each get
		/// their own manager, which stays null when its section is absent. storeManager is assigned
		/// only when the root element is named store.
		/// </summary>
		private static void LoadStoreData()
		{
			TextAsset storeText = (TextAsset)Resources.Load("Data/store_items", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(storeText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "store")
				{
					ToolResourceManager toolManager = null;
					BonusResourceManager bonusManager = null;
					FoodResourceManager foodManager = null;
					// Created up front with an empty list because three sections feed it through
					// AddList; weapons followed by charge_collection_items, for example, give one
					// manager that holds the entries of both.
					DifferentResourceManager diffManager = new DifferentResourceManager(new List<DifferentData>());
					IngredientResourceManager ingredientManager = null;
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "tools")
						{
							toolManager = new ToolResourceManager(new XmlToolReader().Read(node2));
						}
						if(node2.Name == "bonuses")
						{
							bonusManager = new BonusResourceManager(new XmlBonusReader().Read(node2));
						}
						if(node2.Name == "foods")
						{
							foodManager = new FoodResourceManager(new XmlFoodReader().Read(node2));
						}
						if(node2.Name == "weapons")
						{
							diffManager.AddList(new XmlDifferentReader("weapon").Read(node2));
						}
						if(node2.Name == "charge_collection_items")
						{
							diffManager.AddList(new XmlDifferentReader("item").Read(node2));
						}
						if(node2.Name == "charge_story_collection_items")
						{
							diffManager.AddList(new XmlDifferentReader("citem").Read(node2));
						}
						if(node2.Name == "alchemy_ingredients")
						{
							ingredientManager = new IngredientResourceManager(new XmlIngredientReader().Read(node2));
						}
					}
					
					storeManager = new StoreResourceManager(toolManager, 
						bonusManager, 
						foodManager, 
						diffManager,
						ingredientManager);
				}
			}
		}
		
		/// <summary>
		/// collectionManager is set only when the root is collections; otherwise it keeps its
		/// previous value.
		/// </summary>
		private static void LoadCollections()
		{
			TextAsset collText = (TextAsset)Resources.Load("Data/collections", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(collText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "collections")
				{
					collectionManager = new CollectionDataManager(new XmlCollectionReader().Read(node));
				}
			}
		}
		
		/// <summary>
		/// Called only when CrSettings.GovnoBank is true; the manager is set only when the root
		/// element is bank_products.
		/// </summary>
		private static void LoadBankProducts()
		{
			TextAsset bankText = (TextAsset)Resources.Load("Data/bank_products", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(bankText.text);

			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "bank_products")
				{
					bankProductManager = new BankProductManager(new XmlBankProductDataReader().Read(node));
				}
			}
		}

		/// <summary>
		/// The three effect lists default to empty, so a missing section reaches EffectsDataManager
		/// as an empty list, not null.
		/// </summary>
		private static void LoadObjectEffects()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/object_effects", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			List<FoodEffectData> foodEffectDatas = new List<FoodEffectData>();
			List<ToolEffectData> toolEffectDatas = new List<ToolEffectData>();
			List<BonusEffectData> bonusEffectDatas = new List<BonusEffectData>();
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "effects")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "food_effects")
						{
							foodEffectDatas = new XmlFoodEffectDataReader().Read(node2);
						}
						if(node2.Name == "tool_effects")
						{
							toolEffectDatas = new XmlToolEffectDataReader().Read(node2);
						}
						if(node2.Name == "bonus_effects")
						{
							bonusEffectDatas = new XmlBonusEffectDataReader().Read(node2);
						}					
					}
				}
			}

			effectsDataManager = new EffectsDataManager(foodEffectDatas, toolEffectDatas, bonusEffectDatas);
		}
		
		/// <summary>
		/// avaDataList stays null when the root is not avatars, and the manager is then built with
		/// null.
		/// </summary>
		private static void LoadAvatars()
		{
			TextAsset avaText = (TextAsset)Resources.Load("Data/avatars", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(avaText.text);
			
			List<AvaData> avaDataList = null;
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "avatars")
				{
					avaDataList = new XmlAvatarReader().Read(node);
				}
			}
			
			avaManager = new AvaResourceManager(avaDataList);
		}
		
		/// <summary>
		/// Builds the quest info manager from the owners, journal and objectives sections; each
		/// list is null when its section is absent. Only LoadQuests calls this.
		/// </summary>
		private static void LoadQuestInfos()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/quests_info", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			List<OwnerData> ownerList = null;			
			List<JournalEntryData> journalList = null;
			List<ObjectiveData> objectiveList = null;
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "quests_info")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "owners")
						{
							ownerList = new OwnerDataReader().Read(node2);
						}
						if(node2.Name == "journal")
						{
							journalList = new JournalEntryDataReader().Read(node2);
						}
						if(node2.Name == "objectives")
						{
							objectiveList = new ObjectiveDataReader().Read(node2);
						}
					}
				}
			}
			
			questInfoResourceManager = new QuestInfoResourceManager(ownerList, journalList, objectiveList);
		}
		
		/// <summary>
		/// Parses one quest file and returns its quests in document order. A file whose root is not
		/// quests yields an empty list, while a missing asset throws.
		/// </summary>
		private static List<Quest> LoadQuestFile(string file)
		{
			List<Quest> questList = new List<Quest>();
			
			TextAsset resText = (TextAsset)Resources.Load(file, typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "quests")
				{
					foreach(XmlNode node2 in node.ChildNodes)
					{
						if(node2.Name == "quest")
						{
							string id = node2.Attributes["id"].Value;
							QuestType type = (QuestType)Enum.Parse(typeof(QuestType), node2.Attributes["type"].Value);
							
							// Quest text fields default to empty strings. The condition, reward
							// and action lists default to null, except startActions, which
							// defaults to an empty list.
							string owner = string.Empty;
							string objective = string.Empty;
							string name = string.Empty;
							string firstTopic = string.Empty;
							string finalTopic = string.Empty;
							string journalTopic = string.Empty;
							string hint = string.Empty;
							
							QuestData data = null;
							List<Condition> start = null;
							List<Condition> complete = null;
							List<Reward> rewards = null;
							List<QuestAction> actions = null;
							List<QuestAction> startActions = new List<QuestAction>();
							
							foreach(XmlNode node3 in node2.ChildNodes)
							{
								// QuestData is built after all quest_data children have been
								// scanned, so their order does not matter; without a quest_data
								// element, data stays null.
								if(node3.Name == "quest_data")
								{
									foreach(XmlNode node4 in node3.ChildNodes)
									{
										if(node4.Name == "owner")
										{
											owner = node4.Attributes["id"].Value;
										}
										if(node4.Name == "objective")
										{
											objective = node4.Attributes["id"].Value;
										}
										if(node4.Name == "name")
										{
											// name and the two topics take the element's
											// InnerText, while owner, objective, journal and hint
											// take an id attribute.
											name = node4.InnerText;
										}
										
										if(node4.Name == "start_topic")
										{
											firstTopic = node4.InnerText;
										}
										
										if(node4.Name == "final_topic")
										{
											finalTopic = node4.InnerText;
										}
										if(node4.Name ==  "journal")
										{
											journalTopic = node4.Attributes["id"].Value;
										}
										if(node4.Name == "hint")
										{
											hint = node4.Attributes["id"].Value;
										}
									}
									data = new QuestData(id, type, owner, objective, name, firstTopic, finalTopic, journalTopic, hint);
								}
								if(node3.Name == "start_conditions")
								{
									start = new ConditionsReader().Read(node3);
								}
								if(node3.Name == "complete_conditions")
								{
									complete = new ConditionsReader().Read(node3);
								}
								if(node3.Name == "rewards")
								{
									rewards = new RewardsReader().Read(node3);
								}
								if(node3.Name == "actions")
								{
									actions = new QuestActionsReader().Read(node3);
								}
								if(node3.Name == "start_actions")
								{
									startActions = new QuestActionsReader().Read(node3);
								}
							}
							
							// Each quest starts from QuestState.GetDefaultState(); no saved
							// progress is applied here.
							questList.Add(new Quest(data, QuestState.GetDefaultState(), start, complete, rewards, actions, startActions));
						}						
					}
				}
			}
			
			return questList;
		}
		
		/// <summary>
		/// Quest infos load first. The seven quest files are then concatenated in this order into
		/// one list, and the tutorial file sits outside the Quests folder. Nothing here checks for
		/// ids repeated across files.
		/// </summary>
		private static void LoadQuests()
		{
			LoadQuestInfos();
			
			List<Quest> fullQuestList = new List<Quest>();
			
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/find_collection_elements_quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/kill_enemy_quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/explore_room_quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/help_patient_quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/tutorial_quests"));
			fullQuestList.AddRange(LoadQuestFile("Data/Quests/charge_collection_quests"));
			
			questManager = new QuestManager(fullQuestList);
		}
		
		/// <summary>
		/// Defaults to an empty list, so the manager is still built when the root is not
		/// story_collections.
		/// </summary>
		private static void LoadStoryCollections()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/story_collections", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			List<StoryCollectionData> sList = new List<StoryCollectionData>();
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "story_collections")
				{
					sList = new XmlStoryCollectionsReader().Read(node);	
				}
			}
			
			storyCollectionManager = new StoryCollectionResourceManager(sList);
		}
		
		/// <summary>
		/// The root element expected here is bonuses; any other name gives the manager an empty
		/// list.
		/// </summary>
		private static void LoadDailyBonusData()
		{
			TextAsset resText = (TextAsset)Resources.Load("Data/daily_bonus", typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(resText.text);
			
			List<DailyBonusData> dailyBonusList = new List<DailyBonusData>();
			
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.Name == "bonuses")
				{
					dailyBonusList = new XmlDailyBonusDataReader().Read(node);
				}
			}
			
			dailyBonusManager = new DailyBonusDataManager(dailyBonusList);
		}
		
		/// <summary>
		/// The getters return the stored instances directly, so all callers share the same objects;
		/// each returns null until LoadResources has assigned its field.
		/// </summary>
		public static StoryCollectionResourceManager GetStoryCollectionManager()
		{
			return storyCollectionManager;
		}
		public static QuestManager GetQuestManager()
		{
			return questManager;
		}
		public static QuestInfoResourceManager GetQuestInfoResourceManager()
		{
			return questInfoResourceManager;
		}
		public static LocationManager GetLocationManager()
		{
			return locationManager;
		}
		public static SearchDataManager GetSearchDataManager()
		{
			return searchDataManager;
		}
		public static GamePlayResourceManager GetGamePlayResourceManager()
		{
			return gamePlayResourceManager;
		}
		public static NpcDataManager GetNpcResourceManager()
		{
			return npcResourceManager;
		}
		public static StoreResourceManager GetStoreResourceManager()
		{
			return storeManager;
		}
		public static CollectionDataManager GetCollectionDataManager()
		{
			return collectionManager;
		}
		/// <summary>
		/// Stays null unless CrSettings.GovnoBank was true during LoadResources.
		/// </summary>
		public static BankProductManager GetBankProductDataManager()
		{
			return bankProductManager;
		}
		public static EffectsDataManager GetEffectsDataManager()
		{
			return effectsDataManager;
		}
		public static AvaResourceManager GetAvaManager()
		{
			return avaManager;
		}
		public static DailyBonusDataManager GetDailyBonusManager()
		{
			return dailyBonusManager;
		}
		/// <summary>
		/// Null until LoadResources runs; after that, the unparsed text of the developers file.
		/// </summary>
		public static string GetDevelopersString()
		{
			return developersString;
		}
		/// <summary>
		/// Returns the stored list itself, so changes a caller makes to it are seen by every later
		/// caller.
		/// </summary>
		public static List<AchievmentData> GetAchievments()
		{
			return achievmentDataList;
		}
		public static MSJournalResourceManager GetMSJournalResourceManager()
		{
			return msJournalResourceManager;
		}
		
		/// <summary>
		/// Like the bank manager, this stays null unless CrSettings.GovnoBank was true during
		/// LoadResources.
		/// </summary>
		public static OfferPacksManager GetOfferPacksManager()
		{
			return offerPacksManager;
		}
		
		public static ManualResourceDataManager GetManualResourceDataManager()
		{
			return manualResourceDataManager;
		}
		
		public static BlocksResourceManager GetBlockResourceManager()
		{
			return blockResourceManager;
		}
	}
}
