/*
 * Shared scene coordinates: world X and Y bounds, a depth for effects, and z-offset vectors used
 * as layers.
 */
using UnityEngine;

public class StandardPositions
{
	/// <summary>
	/// This equals LAYER_4's z of -50.
	/// </summary>
	public const float EFFETS_Z = -50f;
	public const float WORLD_X_MAX = 1024f;
	public const float WORLD_X_MIN = -1024f;
	public const float WORLD_Y_MAX = 767f;
	public const float WORLD_Y_MIN = -767f;
	
	public static Vector3 GetCenterVectorOnZ(float z)
	{
		return new Vector3(0f, 0f, z);
	}

	/// <summary>
	/// LAYER_MAX sits far beyond the numbered layers.
	/// </summary>
	public static Vector3 LAYER_MAX = new Vector3(0f, 0f, -490f);
	/// <summary>
	/// Each numbered layer sits 10 units further along negative z, starting at -20, so LAYER_11 is
	/// at -110.
	/// </summary>
	public static Vector3 LAYER_1 = new Vector3(0f, 0f, -20f);
	public static Vector3 LAYER_2 = new Vector3(0f, 0f, -30f);
	public static Vector3 LAYER_3 = new Vector3(0f, 0f, -40f);
	public static Vector3 LAYER_4 = new Vector3(0f, 0f, -50f);
	public static Vector3 LAYER_6 = new Vector3(0f, 0f, -60f);
	public static Vector3 LAYER_7 = new Vector3(0f, 0f, -70f);
	public static Vector3 LAYER_8 = new Vector3(0f, 0f, -80f);
	public static Vector3 LAYER_9 = new Vector3(0f, 0f, -90f);
	public static Vector3 LAYER_10 = new Vector3(0f, 0f, -100f);
	public static Vector3 LAYER_11 = new Vector3(0f, 0f, -110f);
}
