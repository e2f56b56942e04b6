/*
 * Shows one ingredient's icon, name and drop chance. A chance of 25 is shown as "25%". Reset puts
 * back a transparent texture but leaves the text labels as they are.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

public class IngredientDataViewContainer : MonoBehaviour, IGameObject, IDataView<IngredientDataViewContainer.InitData>
{
	#region Public fields
	#region Init data class
	public class InitData
	{
		public IngredientData Data { get; set; }
	}
	#endregion
	
	#region Controls class
	[Serializable]
	public class Controls
	{
		public SpriteBase icon;
		public SpriteText ingredientName;
		public SpriteText probText;

		public void Init(InitData data, IGameObject parent)
		{
			icon.SetTex(data.Data.GetTexture());
			ingredientName.Text = data.Data.GetName();
			probText.Text = data.Data.GetDropProb().ToString() + "%";
		}
		
		public void Reset()
		{
			icon.SetTex(TexturesHolder.GetTransparentTexture());
		}
	}	
	#endregion
	
	public Controls controls;
	#endregion
	
	#region Methods

	public void Init(InitData data)
	{
		controls.Init(data, this);
	}
	
	public void ResetView()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	#endregion
}
