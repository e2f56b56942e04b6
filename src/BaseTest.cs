/*
 * Base for the debug test panels: subclasses draw their own controls in OnGUI and use these
 * helpers to show buttons that run a callback on click, placed either in fixed grid cells or by
 * automatic layout.
 */
using System;
using UnityEngine;


/// <summary>
/// 
/// Base class for all test
/// 
/// </summary>
public abstract class BaseTest 
{
    public abstract void OnGUI();

    protected void button(Rect rect, string name, Action action)
    {
        if(GUI.Button(rect,name))
        {
            if(action != null)
                action();    
        }
    }

    protected void layout_button(string name, Action action)
    {
        if (GUILayout.Button(name, GUILayout.MinWidth(200.0f), GUILayout.MinHeight(50.0f)))
        {
            if (action != null)
                action();
        }
    }

    protected String nl
    {
        get { return System.Environment.NewLine; }
    }

    /// <summary>
    /// Cells are 200x50 with 10 px gaps; row 1, col 2 gives x = 10 + 420 = 430 and y = 10 + 60 =
    /// 70.
    /// </summary>
    protected Rect getRect(int row,int col)
    {
        return new Rect(10 + 210*col,10 + 60*row,200,50);
    }
}
