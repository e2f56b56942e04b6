/*
 * Holds a Device and a float size as one serializable record.
 */
using System;

[System.Serializable]
public class FontAttrib
{
	public Device device;
	public float size;
}
