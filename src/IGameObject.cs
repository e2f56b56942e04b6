/*
 * Contract for any component that can return its Unity GameObject.
 */
using UnityEngine;

public interface IGameObject
{
    UnityEngine.GameObject GetGameObject();
}
