/*
 * Shows a debug button overlay when CrSettings.EnableCheets is on. The object survives scene
 * loads. After each load it reads the SceneManager scene id to choose between a main-scene button
 * set and a search-scene button set, and OnGUI then draws the chosen set.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
	public class Cheets : MonoBehaviour {

		private static bool enable;
		public static Cheets instance = null;
		private int typeCheets;  // 0 - cheets is off; 1 - cheets for MainScene, 2 - cheets for search scene


		public void Start() {
			instance = this;
			// Keeping the object across scenes lets OnLevelWasLoaded run after every load.
			GameObject.DontDestroyOnLoad (gameObject);
			Init ();
		}

		public void Init() {
			// The setting is read once from Start, so a later change needs another Init call.
			if (CrSettings.EnableCheets == true) {
				enable = true;
			}
			else {
				enable = false;
			}
		}
		//Что должен делать чит, когда меняются уровни
		void OnLevelWasLoaded () {
			if (Singleton<SceneManager>.GetSingleton(false) == null) {
				return;
			}
			// Ids in neither list, or a missing SceneManager, leave typeCheets unchanged, so the
			// previous button set stays.
			if (Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 1 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 2 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 3 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 5 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 8 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 15) {
					typeCheets = 1;
			}
			if (Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 4 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 6 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 7 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 9 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 12 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 13 ||
				Singleton<SceneManager>.GetSingleton(false).GetSceneId () == 14) {
					typeCheets = 2;
			}
		}

		//View GUI cheet
		void OnGUI() {
			if (enable == true) {
				// typeCheets stays 0 until a listed scene loads, and 0 draws nothing.
				switch (typeCheets) {
					case 1:
						GUIMainScene();
						break;
					case 2:
						GUISearchScene();
						break;
				}
			}
		}

		//View GUI of cheets for MainScene
		private void GUIMainScene() {
			if (GUI.Button (new Rect (20, 100, 100, 50), "Level Up")) {
				int currentLevel = Game.GetPlayerStats().GetLevel ();
				// Adds just enough experience to pass the next level's threshold by one; e.g. a
				// threshold of 500 with 430 current gives 70, and 71 is added.
				int exp = Res.GetGamePlayResourceManager().GetExpForLevel (currentLevel + 1) - Game.GetPlayerStats().GetExp ();
				Debug.Log (Res.GetGamePlayResourceManager().GetExpForLevel (currentLevel + 1));
				Game.GetPlayerStats().AddExp (exp+1, true);
			}

			if (GUI.Button (new Rect (20, 200, 100, 50), "Force Complete Story")) {
				Game.GetQuestManager().ForceCompleteOfAllStoryQuests ();
				Game.GetGameState().SetChapter(8);
			}

			if (GUI.Button (new Rect (20, 300, 100, 50), "Add 100 Health")) {
				Game.GetPlayerStats().AddHealth (100);
			}

			if (GUI.Button (new Rect (20, 400, 100, 50), "+ 1 000 dollars")) {
				Game.GetPlayerStats().AddGold (1000, false);
			}

			if (GUI.Button (new Rect (20, 500, 100, 50), "+ 10 000 coins")) {
				Game.GetPlayerStats().AddSilver (10000, false);
			}

		}

		//View GUI of cheets for search scene
		private void GUISearchScene() {
			if (GUI.Button (new Rect (0, 250, 100, 50), "Quick victory")) {
				var activeObj = Singleton<SearchManager>.GetSingleton(false).GetActiveSearchableObjects(100);
				
				foreach (var obj in activeObj) {
					obj.Take ();
				}
			}
		}

	}
}
