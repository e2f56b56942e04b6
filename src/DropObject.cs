/*
 * A dropped reward icon that arcs to its landing point and then waits 5 seconds. A tap on it
 * during that time pays the reward and flies it off at once; otherwise the reward is paid when the
 * wait ends. giveCompleted keeps the reward from being paid twice. Flying out takes 2 seconds
 * toward OUT_POS, after which the object is destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(InputHandler))]
public class DropObject : MonoBehaviour
{
	private Vector3 OUT_POS = new Vector3(1200f, 750f, -50f);
	
	private bool giveCompleted;
	private Reward reward;
	
	public void Drop(Vector3 start, Vector3 end, float time, Reward reward)
	{
		this.reward = reward;
		
		// A unique name lets OnTouch match the raycast hit to this one copy among several drops.
		name += System.Guid.NewGuid();
		
		var bc = GetComponent<BoxCollider>();
		if(!bc) bc = gameObject.AddComponent<BoxCollider>();
		var sb = GetComponent<SpriteBase>();
		// A collider twice the sprite size makes the icon easier to tap.
		bc.size = new Vector3(sb.width * 2, sb.height * 2, 0);
		var ih = GetComponent<InputHandler>();
		if(!ih) ih = gameObject.AddComponent<InputHandler>();
		
		ih.RegisterAction(OnTouch);
		
		var ai = GetComponent<ArcAnimatable>();
		if(!ai) ai = gameObject.AddComponent<ArcAnimatable>();
		ai.Animate(start, end, time, () => StartCoroutine(CorWaiting()));
	}
	
	private void MoveOut()
	{
		var ta = GetComponent<TranslateAnimatable>();
		if(!ta) ta = gameObject.AddComponent<TranslateAnimatable>();
		ta.Animate(transform.localPosition, OUT_POS, 2f, () => Destroy(gameObject));
	}
	
	private IEnumerator CorWaiting()
	{
		yield return new WaitForSeconds(5f);
		if(!giveCompleted)
		{
			giveCompleted = true;
			GiveData();
		}
		MoveOut();
	}
	
	private void OnTouch(Vector2 position)
	{
		// The tap counts only if the main camera ray hits this object and the reward has not been
		// paid yet.
		if(SceneUtils.MainCameraRaycastName(position) == name && !giveCompleted)
		{
			giveCompleted = true;
			GiveData();
			MoveOut();
		}
	}
	
	public void GiveData()
	{
		if(reward != null)
		{
			reward.Process();
		}
	}
}
