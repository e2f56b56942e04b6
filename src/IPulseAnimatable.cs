/*
 * Animation contract that adds a scale pulse between two Vector3 scales over a time, with a
 * completion callback.
 */
using System;
using UnityEngine;

public interface IPulseAnimatable : IAnimatable
{
	void Animate(Vector3 startScale, Vector3 endScale, float time, Action completeAction);
}
