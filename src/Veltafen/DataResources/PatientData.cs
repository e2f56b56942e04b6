using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// A patient of Data/npc: where it stands in each room and mode, its plan icon and its reward text.
	/// </summary>
	public class PatientData : PlacedNpc<PatientData.PatientPath>
	{
		public class PatientPath : NpcPath { }

		private string id;
		private string nameId;
		private string planIconPath;
		private string rewardTextId;

		public PatientData(string id, string nameId, List<PatientPath> paths, string planIconPath, string rewardTextId)
		{
			this.id = id;
			this.nameId = nameId;
			this.paths = paths;
			this.planIconPath = planIconPath;
			this.rewardTextId = rewardTextId;
		}

		public override string GetId()
		{
			return id;
		}

		public override string GetName()
		{
			return Localization.GetText(nameId);
		}

		public string GetRewardText()
		{
			return Localization.GetText(rewardTextId);
		}

		public GameObject GetPlanIconPrefab()
		{
			return (GameObject)Resources.Load(planIconPath, typeof(GameObject));
		}
	}
}
