/*
 * While Item is active, ramps its PackedSprite alpha linearly toward a random target. Every
 * timeInterval seconds it picks a new target from fromAlpha up to, but excluding, toAlpha.
 */
using System;
using UnityEngine;

public class ItemAnim_Blinking : MonoBehaviour
{
	public GameObject Item;
	public float timeInterval;
	public float fromAlpha;
	public float toAlpha;
	
	private float first = 0f;
	private Color color = new Color(150f, 150f, 150f, 255f);
	private float second = 255f;
	
	// время текущее
	private float timer = 0.0f;
	private float ntimer = 0.0f;
	
	void Update()
	{
		if(Item.active)
		{
			timer += Time.deltaTime;
			ntimer = timer / timeInterval;
			if(ntimer >= 1.0f)
			{
				timer = 0.0f;
				ntimer = 0.0f;
				System.Random rnd = new System.Random();
				first = second;
				second = rnd.Next((int)fromAlpha, (int)toAlpha);
			}
			
			float oldAlpha = color.a;
			// first and second are on a 0–255 scale; halfway between 0 and 255 gives 127.5 / 255,
			// which is 0.5 alpha.
			color.a = Mathf.Lerp(first, second, ntimer)/255;
			
			oldAlpha -= color.a;
	
			Item.GetComponent<PackedSprite>().SetColor(color);
			
			if(oldAlpha > 0.2f)
			{
				Debug.Log(" ololo "+oldAlpha);
				print(" first: "+first + " second "+second);
			}
		}
	}
}
