/*
 * Two-state transition contract in which each direction takes an optional completion callback that
 * defaults to null.
 */
using System;

public interface IBistateable
{
	void Forward(System.Action completeAction = null);
	void Back(System.Action completeAction = null);
}
