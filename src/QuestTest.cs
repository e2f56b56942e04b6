/*
 * Quest debugging panel: one button logs each running quest's name and type, and another toggles a
 * static flag. While the flag is set, every OnGUI call draws a centered info box. The box shows
 * the chapter, the search counter, a code cut from a SearchGroup's name and the count of all
 * loaded engine objects. It also lists each story or charge story collection quest with its status
 * and whether its start and complete conditions hold. Being static, the flag is shared by all
 * instances.
 */
using System;
using System.Text;
using Veltafen.Quests;
using Veltafen.DataResources;
using UnityEngine;

public class QuestTest : BaseTest
{
    int counter = 0;
    public static bool showinfo = false;
    public override void OnGUI()
    {
        GUILayout.BeginVertical();
        layout_button("Print running quests: ", () =>
        {
            var str = new StringBuilder();
            var quests = Game.GetQuestManager().GetRunningQuests();
            foreach (var quest in quests)
            {
                str.AppendLine(string.Format("{0}  :  {1}",quest.GetData().GetName(),quest.GetQuestType()));
            }
            Debug.Log(str.ToString());
        });

       

        layout_button("ShowInfo", () =>
        {
            showinfo = !showinfo;
        });

        layout_button("Show PH Banner", () =>
        {
        });

       
        

        GUILayout.EndVertical();
        if (showinfo)
        {
            var sb = new StringBuilder();

            string numberOfCurrent = string.Empty;
            // The lookup runs twice, and the null check guards the second call; Substring(13, 4)
            // throws ArgumentOutOfRangeException for names shorter than 17 characters.
            if (GameObject.FindObjectOfType(typeof(SearchGroup)) != null)
            {
                numberOfCurrent = GameObject.FindObjectOfType(typeof(SearchGroup)).name.Substring(13, 4);
            }

            // FindObjectsOfTypeAll also counts assets and hidden objects, and this scan and the
            // quest loop rerun on every OnGUI call while the box is shown.
            string curText = "Assets Count =" + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length.ToString();
            var storyQuests = Game.GetQuestManager().GetQuests();
            foreach(var q in storyQuests)
            {
                if (q.GetQuestType() == QuestType.story || q.GetQuestType()== QuestType.charge_story_collection)
                     sb.AppendLine(string.Format("{0}  :  {1}  : {2} : {3}",q.GetData().GetName(),q.GetState().GetStatus(),q.GetStartManager().AllConditionsIsValid(),q.GetCompleteManager().AllConditionsIsValid()));
            }
            // A 600x700 box offset by half its size, so it is centered on screen.
            GUI.Box(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 350, 600, 700), "Current Chapter = "
                + Game.GetGameState().GetChapter() + "     Current Searches Counter = "+Game.GetGameState().GetSearchCounter().ToString() + "  Search Group = " +numberOfCurrent + "\n"
                + curText + "\n        Story Quests : \n"
                + sb.ToString()
                );

        }
    }
    
}
