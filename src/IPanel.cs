/*
 * Panel contract in which Hide's callback receives an object and Show's callback takes no
 * argument.
 */
using System;

public interface IPanel
{
	void Show(Action completeAction);
	void Hide(Action<object> completeAction);
}
