/*
 * Draws a persistent debug menu with a three-choice selection grid. The constructor creates the
 * test objects, and OnGUI draws the store test for Buttons, the quest test for Quests and nothing
 * for Hide.
 */
using System;
using UnityEngine;

[AddComponentMenu("Test/Test Object")]
public class TestObject : MonoBehaviour
{
	int selectionGridSelectedIndex;

	BaseTest testChargeCollectionQuests;
	BaseTest printItemsTest;
	BaseTest facebookTest;

	VideoTest videoTest;
	NetworkTest networkTest;

	MSTest msTest;
	StoreTest storeTest;
	ManualTest manualTest;
	BaseTest questTest;

	string[] selections;

	public TestObject()
	{
		testChargeCollectionQuests = new TestChargeCollectionsQuests();
		printItemsTest = new PrintItemsIdNamesTest();
		facebookTest = new FacebookTest();
		videoTest = new VideoTest();
		networkTest = new NetworkTest();
		msTest = new MSTest();
		storeTest = new StoreTest();
		manualTest = new ManualTest();
		questTest = new QuestTest();

		selections = new string[] {
			"Buttons",
			"Quests",
			"Hide"
		};
	}

	static bool created = false;

	void Awake()
	{
		// The flag is static, so every instance passes the same flag by reference.
		ObjectUtils.MakePersistent(gameObject, ref created);
	}

	void OnGUI()
	{
		GUILayout.BeginVertical();
		{
			selectionGridSelectedIndex = GUILayout.SelectionGrid(selectionGridSelectedIndex, selections, 3
				, GUILayout.MinWidth(210), GUILayout.MinHeight(60));
			// The index follows the order of selections, so reordering that array changes which
			// test is drawn.
			switch (selectionGridSelectedIndex)
			{
				case 0:
					storeTest.OnGUI();
					break;
				case 1:
					questTest.OnGUI();
					break;
				case 2:
					break;
			}
		}
		GUILayout.EndVertical();
	}
}
