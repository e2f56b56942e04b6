using System;
using UnityEngine;




/// <summary>
/// Plays moving animation to any panel show
/// </summary>
public class PanelMover : MonoBehaviour
{
	private Vector3 endPos;
	private float time;
	private float end_time;
	
	private Action endAction;
	
	
	private bool move = false;
	
	
	
	
	/// <summary>
	/// Starts moving.
	/// </summary>
	/// <param name="startMovePos">Start move position.</param>
	/// <param name="endMovePos">End move position.</param>
	public void MovePanel(Vector3 startMovePos, Vector3 endMovePos, float moveTime, Action action = null)
	{
		transform.localPosition = startMovePos;
		end_time = moveTime;
		endAction = action;
		endPos = endMovePos;
		move = true;
	}
	
	
	
	
	private void FixedUpdate()
	{
		if (move)
		{
			end_time -= Time.deltaTime;
			// Clamps remaining time under one millisecond to a negative value, so the move ends
			// here instead of dividing by a near-zero time.
			if ((int)(end_time*1000) <= 0) end_time = -55;
			if (end_time > 0)
			{
				// Covers the remaining distance divided by remaining time each step, e.g. 100
				// units with 0.5 s left at 0.02 s steps moves 4 units. The target is local but the
				// distance uses world position, so they match only under an untransformed parent.
				transform.Translate((endPos - transform.position)/(end_time + Time.deltaTime) * Time.deltaTime);
			}
			else
			{
				transform.localPosition = endPos;
				move = false;
				time = 0;
				// The callback runs once, after move is cleared, so it may start a new move.
				if (endAction != null) endAction();
			}
			
		}	
	}
	
	
	
	
	
}
