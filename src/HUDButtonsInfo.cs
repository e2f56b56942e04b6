/*
 * Holds two button references in one class marked serializable, so they are stored as a group.
 */
using System;
[Serializable]
public class HUDButtonsInfo
{
	public UIButton helpButton;
	public UIButton settingsButton;
}
