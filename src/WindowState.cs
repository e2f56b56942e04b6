/*
 * Tracks which modal windows are open as a list of names. Panels add their name when shown and
 * remove it when hidden. Other UI checks ExistWindows and stays inactive while any window is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class WindowState
{
	private List<String> windows;

	public WindowState()
	{
		windows = new List<String>();
	}
	
	public bool ExistWindows()
	{
		if (windows.Count == 0)
            return false;

        return true;
	}

    public bool ExistWindow(String name)
    {
        foreach (string a in windows)
        {
            if (a == name)
                return true;
        }

        return false;
    }

    public void AddWindow(String wndName) 
	{
		// Duplicates are allowed; a name added twice needs two removals before ExistWindow returns
		// false.
		windows.Add(wndName);
	}
	
	public void RemoveWindow(String wndName)
	{
		// List.Remove drops only the first matching entry and does nothing when the name is
		// absent.
		windows.Remove(wndName);
	}

	public void RemoveAllWindows()
	{
		// Replaces the list instead of clearing it, so a list obtained earlier from GetWindows
		// keeps its old entries.
		windows = new List<String>();
	}

	public void PrintAllWindows(ref GUIText gt)
	{
		string text = string.Empty;
		foreach (string a in windows)
			text += a + Environment.NewLine;

		gt.text = text;
	}


    public String GetWindowsString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (string a in windows)
        {
            builder.Append(a);
            builder.AppendLine();
        }

        return builder.ToString();
    }

    public List<String> GetWindows()
    {
        // Returns the live list, so changes made through it change this state.
        return windows;
    }
}
