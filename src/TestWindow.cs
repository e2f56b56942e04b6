/*
 * Shows a persistent debug window: first an open button, then a draggable window that switches
 * between normal and nightmare mode, adds 100 gold or closes.
 */
using System;
using UnityEngine;

public class TestWindow : MonoBehaviour
{
	private int selected;
	
	private Vector2 scrollPos = Vector2.zero;
	private Vector2 scrollPos2 = Vector2.zero;
	private string sLog = string.Empty;
	
	private Rect wndRect = new Rect(40,40,600,600);
	
	/// <summary>
	/// Static, so the open state is shared by all instances.
	/// </summary>
	private static bool opened = false;

	public GUISkin skin;
	
	static bool started = false;
	void Awake()
	{
		// Only the first instance keeps itself across scene loads; any later one destroys itself.
		if(!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);	
		}else
		{
			Destroy(gameObject);
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		if (!opened)
		{
			if (GUI.Button(new Rect(0, 0, 200, 40), "open"))
			{
				opened = true;
			}
		}
		else
		{
			wndRect = GUI.Window(1, wndRect, DoWindow, string.Empty);
		}
	}
	
	void DoWindow(int wnd)
	{
		if (GUI.Button(new Rect(10, 20, 200, 40), "Normal<=>Nightmare"))
		{
			if(Game.GetGameState().GetGameMode() == GameMode.normal)
			{
				Game.GetGameState().SetGameMode(GameMode.nightmare);
			}else
			{
				Game.GetGameState().SetGameMode(GameMode.normal);
			}
		}
		
		if(GUI.Button(new Rect(10, 70, 200, 40), "Add 100 Buxes"))
		{
			Game.GetPlayerStats().AddGold(100);
		}
		
		if(GUI.Button(new Rect(350, 520, 200, 40), "Close"))
		{
			opened = false;
		}
		// Called last so the buttons above get their clicks before the whole window becomes a drag
		// area.
		GUI.DragWindow();
	}
	
	private void AddLine(string line)
	{
		// Each line is prefixed with a newline, so the log text starts with a line break.
		sLog += Environment.NewLine + line;
	}
}
