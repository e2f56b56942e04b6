/*
 * View contract that exposes its GameObject, initialises from data of type T and resets.
 */
using UnityEngine;

public interface IDataView<T> : IGameObject
{
	void Init(T data);
	void ResetView();
}
