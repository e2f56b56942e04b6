/*
 * Each frame, once the PackedSprite has finished its current animation, starts another one. In
 * random mode it picks any of the sprite's animations; otherwise it takes the next index from
 * AnimSequence and wraps back to the start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemAnim_Switch : MonoBehaviour
{
	public bool RandomMode; 
	public List<int> AnimSequence;
	
	private int i;
	
	// Update is called once per frame
	public void Update()
	{
		if(RandomMode)
		{
			PlayRandom();
		}
		else
		{
			PlaySequence();
		}
	}
	
	private void PlaySequence()
	{
		// An empty AnimSequence fails the count check, so nothing plays.
		if(gameObject.active && i<AnimSequence.Count && !gameObject.GetComponent<PackedSprite>().IsAnimating())
		{
			GetComponent<PackedSprite>().PlayAnim(AnimSequence[i]);
			i++;
			if(i == AnimSequence.Count)
				i = 0;
		}
	}
	
	private void PlayRandom()
	{	
		System.Random rnd = new System.Random();
		
		if(gameObject.active && 
			!gameObject.GetComponent<PackedSprite>().IsAnimating() && 
			GetComponent<PackedSprite>().animations != null && 
			GetComponent<PackedSprite>().animations.Length > 0 )
		{			
			// This local i shadows the sequence field, so random mode leaves the sequence position
			// unchanged.
			int i = rnd.Next(0, GetComponent<PackedSprite>().animations.Length);
			GetComponent<PackedSprite>().PlayAnim(i);			
		}
	}
}
