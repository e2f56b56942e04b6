/*
 * Holds a rectangle's width and height as two mutable floats.
 */
using UnityEngine;

public class Size {
	public float Width { get; set; }
	public float Height { get; set; }
}
