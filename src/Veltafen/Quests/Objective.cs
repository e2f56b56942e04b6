/*
 * Wraps the ObjectiveData found by id; an unknown id is logged, and GetData then returns null.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Quests
{
		public class Objective
		{
		private ObjectiveData objectiveData;
		
		public Objective(string id)
		{
			objectiveData = Res.GetQuestInfoResourceManager().GetObjective(id);
		
			if(objectiveData == null)
			{
				Debug.LogError("Objective data for objective id: " + id + " is null ");
			}
		
		}
		
		public ObjectiveData GetData()
		{
			return objectiveData;
		}
			
		}
}
