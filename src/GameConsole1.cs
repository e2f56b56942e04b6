/*
 * In-game debug console that survives scene loads: a small button opens a dark overlay and a panel
 * showing recent messages, a command field and a Run button. Exec matches the typed text against a
 * fixed set of keywords and calls game managers to add currency, reset quests, achievements and
 * counters, or grant an item. AddMessage keeps a rolling log of at most 20 entries, which PrintLog
 * draws colored by error flag. Open and Close pair the overlay's creation and destruction with the
 * opened flag that OnGUI checks on every call.
 */
using Veltafen.DataResources;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Test/Game Console 1")]
public class GameConsole1 : Singleton<GameConsole1> 
{
	public class Message
	{
        public string Record { get; set; }
        public bool IsError { get; set; }
	}

	private DarkTextureManager dark;
	private bool opened;
   
	private Vector2 scrollPosition = Vector2.zero;
	private string command = string.Empty;
	private List<Message> logList = new List<Message>();
   
	/// <summary>
	/// Static, so it is shared by every instance and outlives scene loads; the first Awake keeps
	/// its object and each later copy destroys itself.
	/// </summary>
	private static bool created = false;
	
	void Awake()
	{
		if (!created)
		{
			// this is the first instance - make it persist
			created = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			// this must be a duplicate from a scene reload - DESTROY!
			Destroy(this.gameObject);
			return;
		}
	}

	
	void OnGUI()
	{
		if(opened)
		{
			RenderGUI();
		}
		else
		{
			// The Open button is anchored 150 px from the right edge and 300 px up from the
			// bottom.
			if(GUI.Button(new Rect(Screen.width - 150, Screen.height - 300, 150, 30),"Open"))
			{
				Open();
			}
		}
	}

	string GetLogText()
	{
		return string.Empty;
	}
	
	void Open()
	{
		dark = new DarkTextureManager();
		// The overlay is centered on screen at one z unit below StandardPositions.LAYER_MAX.z.
		dark.Create(StandardPositions.GetCenterVectorOnZ(StandardPositions.LAYER_MAX.z - 1));
		opened = true;
	}
	
	void Close()
	{
		if(dark != null)
		{
			// Destroying and nulling the overlay lets Open build a fresh one, and makes a second
			// Close do nothing.
			dark.Destroy();
			dark = null;
		}

		opened = false;
	}
	
	void RenderGUI()
	{
		// The panel fills the top 30% of the screen: the log scrolls in the top 20%, and the field
		// and button sit between 22% and 30%.
		Rect anchor = new Rect(0,0,Screen.width,Screen.height * 0.3f);
		GUI.Box(anchor,string.Empty);
		GUI.BeginGroup(anchor);
	
		// The scroll content is a fixed twice-screen height, so the scroll range does not depend
		// on log length; 20 entries at 20 px need only 400 px.
		Rect viewRect = new Rect(0,0,Screen.width,Screen.height*2);
		Rect scrollRect = new Rect(0,0,Screen.width,Screen.height * 0.2f);
		scrollPosition = GUI.BeginScrollView(scrollRect,scrollPosition,viewRect);
		PrintLog();
		GUI.EndScrollView();
		
		command = GUI.TextField(new Rect(0,Screen.height * 0.22f,Screen.width*0.7f,Screen.height*0.08f),command);
		if(GUI.Button(new Rect(Screen.width*0.75f,Screen.height*0.22f,Screen.width*0.25f,Screen.height*0.08f),"Run"))
		{
			Exec(command);
		}
														 
		GUI.EndGroup();
	}

	private void PrintLog()
	{
		// Each entry is a 20 px row at y = 20*i, so the first entry sits at 0.
		float yPos = 20.0f;
		// GUI.color tints everything drawn after it, so it is restored once the loop ends.
		Color saveColor = GUI.color;
		for (int i = 0; i < logList.Count; i++)
		{
			if (logList[i].IsError)
			{
				GUI.color = Color.red;
			}
			else
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(0, yPos * i, Screen.width, yPos), logList[i].Record);
		}
		GUI.color = saveColor;
	}
    
	private void Exec(string cmd)
	{
		// close and reset_ms compare the whole trimmed, lowercased line, so extra words break
		// them, while other commands check only the first token.
		cmd = cmd.Trim().ToLower();
		var tokens = cmd.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (tokens.Length == 0)
			return;
		if(cmd == "close")
		{
            AddMessage("close");
			Close();
		}
		else if(cmd == "reset_ms")
		{
            AddMessage("reset_ms");
            MSManager.GetSingleton().ResetQuests();
		}
		else if(tokens[0] == "gold")
		{
            AddMessage("gold");
			// tokens[1] is read without a length check, so a missing count throws
			// IndexOutOfRangeException and a non-numeric one throws FormatException.
			Game.GetPlayerStats().AddGold(int.Parse(tokens[1]));
		}
        else if (tokens[0] == "silver")
        {
            AddMessage("silver");
            Game.GetPlayerStats().AddSilver(int.Parse(tokens[1]));
        }
        else if (tokens[0] == "ra")
        {
            AddMessage("Command:ra - reset achievments and game counters");
            Game.GetAchievmentManager().ResetAchievments();
            Game.GetGameCountersManager().ResetCounters();
            Game.Save();
        }
        else if (tokens[0] == "showaui")
        {
            Game.GetGameCenterManager().ShowAchievmentsUI();
        }
        else if (tokens[0] == "printfb"
            || tokens[0] == "fbmsg"
            || tokens[0] == "fbcomposer"
            || tokens[0] == "fbpost")
        {
            
        }
        else if(tokens[0] =="fblogin")
        {
            AddMessage("login to facebook");

        }
        else if (tokens[0] == "ic")
        {
            AddMessage("Command: ic - increase game counter");
            // Only counter numbers 1 and 2 change anything; any other number still logs the
            // message.
            switch (int.Parse(tokens[1]))
            {
                case 1:
                    Game.GetGameCountersManager().IncreaseCounter("AC_MEET_N_PATIENTS", 1); break;
                case 2:
                    Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_ENEMIES", 1); break;
            }
        }
        else if (tokens[0] == "rms")
        {
            Game.GetMSManager().ResetQuests();
            Game.Save();
        }
        else if (tokens[0] == "ww")
	    {
            
	    }
        else if (tokens[0] == "addch")
        {
            Game.GetInventoryManager().GetOtherManager().AddItem("CHSC0002",1);
        }
        else if (tokens[0] == "help")
        {

            AddMessage("close: close console");
            AddMessage("reset_ms: reset all mini stories");
            AddMessage("gold [count]: add to player [count] gold");
            AddMessage("silver [count]: add to player [count] silver");
            AddMessage("ra: reset all achievments and game counters");
            AddMessage("showaui: show achievments ui");
            AddMessage("ic [counter]: increase game counter with counter number");
            AddMessage("rms: reset mini stories");
        }
	}

    public void AddMessage(string rec, bool isError = false)
    {
        // Once 20 entries are held, the oldest is dropped before the new one is added, so the 21st
        // message evicts the first.
        if (logList.Count >= 20)
            logList.RemoveAt(0);
        logList.Add(new Message() { Record = rec, IsError = isError });
    }
}
