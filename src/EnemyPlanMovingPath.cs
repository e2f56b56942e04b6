using System;
using UnityEngine;

/// <summary>
/// 巡回経路
/// </summary>

[Serializable]
public class EnemyPlanMovingPath
{
	/// <summary>
	/// 部屋番号
	/// </summary>
	public int roomId = 0;

	/// <summary>
	/// ポジション
	/// </summary>
	public Vector3[] positions;
}
