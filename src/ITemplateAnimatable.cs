/*
 * Generic animation contract that tweens from a start T to an end T over a time.
 */
using System;

public interface ITemplateAnimatable<T> : IAnimatable
{
	void Animate(T start, T end, float time, Action completeAction);
}
