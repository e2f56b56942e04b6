/*
 * Shows one medal sprite for a fixed rank: that rank's medal once the achievement has reached it,
 * medal texture 0 otherwise, and a transparent texture after ResetView.
 */
using UnityEngine;
using Veltafen.Achievments;

[RequireComponent(typeof(SpriteBase))]
[AddComponentMenu("Achievments/Achievment Medal View")]
public class AchievmentMedalView : MonoBehaviour, IGameObject,  IDataView<Achievment> {
	
	[SerializeField]
	private int rank;
	
	public void Init (Achievment data)
	{
		// Example: a rank 3 medal on an achievement at rank 2 gets texture 0.
		if (rank<=data.State.Rank) {
			GetComponent<SpriteBase>().SetTex(TexturesHolder.GetAchievmentMedalTexture(rank));
		} else {
			GetComponent<SpriteBase>().SetTex(TexturesHolder.GetAchievmentMedalTexture(0));
		}
	}

	public void ResetView ()
	{
		GetComponent<SpriteBase>().SetTex(TexturesHolder.GetTransparentTexture());
	}

	public GameObject GetGameObject ()
	{
		return gameObject;
	}
}
