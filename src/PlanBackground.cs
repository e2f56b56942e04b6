using UnityEngine;

/// <summary>
/// PlanBackground.
/// </summary>
[AddComponentMenu("Game/Objects/Plan Background")]
public class PlanBackground : Singleton<PlanBackground>
{
}
